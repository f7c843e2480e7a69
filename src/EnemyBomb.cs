/*
 * A bomb held by an enemy level. Deploy switches it on and detaches it from its parent, so it
 * stays where it was dropped. While active, the second sprite's alpha pulses, and any player that
 * touches the bomb is handed to Player.Hit.
 */
using UnityEngine;

public class EnemyBomb : Actor
{
	#region Declaration

	//===================================================================
	//Variables
	//===================================================================
	public SpriteRenderer m_bombSprite2;
	
	//===================================================================
	//Properties
	//===================================================================
	private Color m_bombSprite2Col1 = Color.white;
	/// <summary>
	/// Alpha is |sin(2t)|, so the sprite fades fully out and back in every π/2 ≈ 1.57 s.
	/// </summary>
	private float m_flashSpeed = 2f;

	#endregion

	#region Start Up

	public override void Awake()
	{
		if(m_bombSprite2)
		{
			// The original colour is cached so that the flashing changes only alpha and keeps the
			// RGB.
			m_bombSprite2Col1 = m_bombSprite2.color;
		}
	}

	#endregion

	#region Upadte

	public override void Update()
	{
		if(IsActive && m_bombSprite2)
		{
			m_bombSprite2Col1.a = Mathf.Abs(Mathf.Sin(Time.time * m_flashSpeed));
			m_bombSprite2.color = m_bombSprite2Col1;
		}
	}

	#endregion

	#region Functions

	/// <summary>
	/// Simply entering the detection area counts as a hit.
	/// </summary>
	public override void Detected(Actor a_actor)
	{
		if(a_actor.GetComponent<Player>())
		{
			Hit(a_actor.GetComponent<Player>());
		}
	}

	public override void Hit(Actor a_actor)
	{
		if(a_actor.GetComponent<Player>())
		{
			a_actor.GetComponent<Player>().Hit(this);
		}
	}

	public void Deploy()
	{
		TurnOn();
		// Unparenting stops the bomb from moving with the enemy after it is dropped.
		transform.parent = null;
	}

	public void Reset()
	{
		TurnOff();
	}

	#endregion
}
