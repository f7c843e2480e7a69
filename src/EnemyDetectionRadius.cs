/*
 * A trigger area that forwards every Actor entering it to its owner's Detected, and slowly spins
 * its sprite as a visual cue.
 */
using UnityEngine;

public class EnemyDetectionRadius : MonoBehaviour 
{
	#region Declaration
	
	//===================================================================
	//Variables
	//===================================================================
	public Actor m_owner;
	public SpriteRenderer m_sprite;
	public float m_rotationSpeed = 1f;
	
	#endregion

	#region Start Up

	private void Awake()
	{
		if(!m_sprite && GetComponent<SpriteRenderer>())
		{
			// The renderer on the same object is used when none is assigned.
			m_sprite = GetComponent<SpriteRenderer>();
		}
	}
	
	#endregion

	#region Update

	private void Update()
	{
		if(m_sprite && m_rotationSpeed != 0)
		{
			// The rotation is in degrees per second around z, so it is frame-rate independent.
			m_sprite.transform.Rotate(0, 0, m_rotationSpeed * Time.deltaTime);
		}
	}

	#endregion

	#region Functions

	private void OnTriggerEnter2D(Collider2D a_obj)
	{
		if(m_owner && a_obj.GetComponent<Actor>())
		{
			m_owner.Detected(a_obj.GetComponent<Actor>());
		}
	}

	#endregion
}
