using UnityEngine;

/// <summary>
/// A player; any hit kills it.
/// </summary>
public class Player : Actor
{
	#region Getter and Setters

	public bool IsDead { get; set; }

	#endregion

	#region Functions

	public override void Hit(Actor a_actor)
	{
		IsDead = true;
	}

	public void IncreasePlayerSize(float a_scale)
	{
		transform.localScale = transform.localScale * a_scale;
	}

	#endregion
}
