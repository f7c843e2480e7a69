using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manager of the menu scene; it keeps its enemies flying behind the menu.
/// </summary>
public class UIMainMenu : MonoBehaviour
{
	#region Declaration

	//===================================================================
	//Variables
	//===================================================================
	public List<Enemy> m_enemies = new List<Enemy>();

	#endregion

	#region Getter and Setters

	public static UIMainMenu Instance { get; private set; }

	#endregion

	#region Start Up

	private void Awake()
	{
		Instance = this;
	}

	#endregion

	#region Update

	private void Update()
	{
		//Bring back culled enemies
		for(int i = 0; i < m_enemies.Count; i++)
		{
			if(!m_enemies[i].IsActive)
			{
				m_enemies[i].TurnOn();
			}
		}
	}

	#endregion

	#region Functions

	public bool IsWithinWorldBounds(Vector3 a_pos, Vector2 a_margin)
	{
		return WorldCamera.Instance.IsWithinWorldBounds(a_pos, a_margin);
	}

	#endregion
}
