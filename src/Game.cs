using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manager of the game scene; the host turns its actors on one at a time.
/// </summary>
public class Game : MonoBehaviour
{
	#region Declaration

	//===================================================================
	//Variables
	//===================================================================
	public float m_spawnInterval = 2f;
	public List<Actor> m_actors = new List<Actor>();

	private float m_spawnTimer = 0;

	#endregion

	#region Getter and Setters

	public static Game Instance { get; private set; }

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
		//Only the host spawns, the others mirror it
		if(!NetworkManager.IsServer())
		{
			return;
		}

		m_spawnTimer += Time.deltaTime;

		if(m_spawnTimer >= m_spawnInterval)
		{
			m_spawnTimer = 0;

			//Turn on one actor that is off
			Actor actor = m_actors.Find(a_actor => !a_actor.IsActive);
			if(actor)
			{
				actor.TurnOn();
			}
		}
	}

	#endregion

	#region Functions

	public void RegisterActor(Actor a_actor)
	{
		m_actors.Add(a_actor);
	}

	public bool IsWithinWorldBounds(Vector3 a_pos, Vector2 a_margin)
	{
		return WorldCamera.Instance.IsWithinWorldBounds(a_pos, a_margin);
	}

	public Player GetPlayer(int a_viewID)
	{
		PhotonView view = PhotonView.Find(a_viewID);
		return view ? view.GetComponent<Player>() : null;
	}

	#endregion
}
