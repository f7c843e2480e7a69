using UnityEngine;

/// <summary>
/// A tail piece under an enemy level; it shows the colour it holds for the enemy's status.
/// </summary>
public class Tail : MonoBehaviour
{
	#region Declaration

	//===================================================================
	//Variables
	//===================================================================
	public Color m_passiveColor = Color.white;
	public Color m_aggressiveColor = new Color(1, 0, 0, 1);

	#endregion

	#region Functions

	public void Reset(Enemy.Status a_status)
	{
		GetComponent<SpriteRenderer>().color = a_status == Enemy.Status.PASSIVE ? m_passiveColor : m_aggressiveColor;
	}

	#endregion
}
