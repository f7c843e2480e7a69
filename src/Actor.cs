using UnityEngine;

/// <summary>
/// Base of everything that moves, detects or hits; IsActive says whether the game has it turned on.
/// </summary>
public class Actor : Photon.MonoBehaviour
{
	#region Getter and Setters

	public bool IsActive { get; set; }

	public float Speed { get; set; }

	#endregion

	#region Functions

	public virtual void Awake()
	{

	}

	public virtual void Update()
	{

	}

	public virtual void Detected(Actor a_actor)
	{

	}

	public virtual void Hit(Actor a_actor)
	{

	}

	public virtual void OnDrawGizmos()
	{

	}

	public virtual void TurnOn()
	{
		IsActive = true;
		gameObject.SetActive(IsActive);
	}

	public void TurnOff()
	{
		IsActive = false;
		gameObject.SetActive(IsActive);
	}

	#endregion
}
