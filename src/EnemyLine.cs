/*
 * A line hazard that flashes for m_flashTimeMax seconds, then sweeps across the screen from one
 * edge to the other, passing near the centre. Each player it touches while sweeping is enlarged
 * once. The server picks the path in DetermineDirection during TurnOn and broadcasts it through
 * RPCNotify, and clients apply it. EnemyHitRadius reads Attacking to wipe out enemies caught in an
 * active sweep.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnemyLine : Actor
{
	#region Declaration

	//Flags
	private float m_flashTimer = 0;

	//===================================================================
	//Variables
	//===================================================================
	public float m_speedMin = 5;
	public float m_speedMax = 5;
	/// <summary>
	/// The world-space end point of the sweep, set by DetermineDirection or by RPC.
	/// </summary>
	private Vector3 m_gotoPos = Vector3.zero;
	public float m_flashTimeMax = 2f;
	/// <summary>
	/// Players already enlarged during the current sweep. It is cleared on TurnOn and TurnOff so
	/// each sweep affects a player at most once.
	/// </summary>
	public List<Player> m_playersHit = new List<Player>();

	#endregion

	#region Getter and Setters

	public bool Attacking { get; set; }

	#endregion

	#region Start Up

	public override void Awake()
	{
		base.Awake();

		Attacking = false;
		m_playersHit.Clear();
	}

	#endregion

	#region Update

	public override void Update()
	{
		//Flash before attacking

		//Move to position
		if(!Attacking)
		{
			m_flashTimer += Time.deltaTime;

			// With the default of 2, the line flashes for about two seconds before it starts
			// moving.
			if(m_flashTimer > m_flashTimeMax)
			{
				Attacking = true;
			}
		}
		else
		{
			Vector3 dir = m_gotoPos - transform.position;

			//Turn off if it reached the goto
			if(dir.magnitude < 0.25f)
			{
				// The line switches off once it is within 0.25 world units of the end point.
				// TurnOff(true) only sends an RPC from the server.
				TurnOff(true);
			}
			else
			{
				//Move towards position
				transform.position += dir.normalized * Speed * Time.deltaTime;
			}
		}
	}

	#endregion

	#region Functions

	/// <summary>
	/// The start point is 75 px inside one edge and the end point is 75 px past the opposite edge,
	/// with the cross axis within ±75 px of the centre. On a 1920x1080 screen, a horizontal sweep
	/// runs from x=75 to x=1995 at a y between 465 and 615. The x rotation is 0 for horizontal
	/// sweeps and 90 for vertical ones.
	/// </summary>
	public void DetermineDirection()
	{
		//Obtain a random pos
		int offset = 75;
		Vector2 randomPos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		m_gotoPos = randomPos;

		Vector3 updatedRot = transform.eulerAngles;

		//Change world pos
		if(UnityEngine.Random.Range(0, 2) == 0)
		{
			updatedRot.x = 0;

			//Horizontal
			if(UnityEngine.Random.Range(0, 2) == 0)
			{
				randomPos.x = 0 + offset;
				m_gotoPos.x = Screen.width + offset;
			}
			else
			{
				randomPos.x = Screen.width - offset;
				m_gotoPos.x = -offset;
			}

			randomPos.y = UnityEngine.Random.Range(Screen.height * 0.5f - offset, Screen.height * 0.5f + offset);
			m_gotoPos.y = randomPos.y;
		}
		else
		{
			updatedRot.x = 90;

			//Vertical
			if(UnityEngine.Random.Range(0, 2) == 0)
			{
				randomPos.y = 0 + offset;
				m_gotoPos.y = Screen.height + offset;
			}
			else
			{
				randomPos.y = Screen.height - offset;
				m_gotoPos.y = -offset;
			}

			randomPos.x = UnityEngine.Random.Range(Screen.width * 0.5f - offset, Screen.width * 0.5f + offset);
			m_gotoPos.x = randomPos.x;
		}

		transform.eulerAngles = updatedRot;

		Camera cam = WorldCamera.Instance.GetComponent<Camera>();
		randomPos = cam.ScreenToWorldPoint(new Vector3(randomPos.x, randomPos.y, 0));

		transform.position = randomPos;

		m_gotoPos = cam.ScreenToWorldPoint(m_gotoPos);
		// Matches the end point's z to the line's z, so the distance check in Update measures only
		// the x and y offset.
		m_gotoPos.z = transform.position.z;

		//Generate a random speed
		Speed = UnityEngine.Random.Range(m_speedMin, m_speedMax);
	}

	public override void OnDrawGizmos()
	{

	}

	public override void Detected(Actor a_actor)
	{
		// Only an attacking line counts, duplicates are skipped, and each new player is scaled by
		// 1.5.
		if(a_actor.GetComponent<Player>() && Attacking)
		{
			//Check against list
			for(int i=0; i < m_playersHit.Count; i++)
			{
				if(m_playersHit[i] == a_actor.GetComponent<Player>())
				{
					return;
				}
			}

			//Add to the list and increase size
			m_playersHit.Add(a_actor.GetComponent<Player>());
			a_actor.GetComponent<Player>().IncreasePlayerSize(1.5f);
		}
	}

	public override void TurnOn()
	{
		base.TurnOn();

		// Only the server picks a path; clients get it from RPCNotify.
		if(NetworkManager.IsServer()) DetermineDirection();

		//Reset flags
		m_flashTimer = 0;
		Attacking = false;
		m_playersHit.Clear();

		//Notify
		Notify();
	}

	private void Notify()
	{
		// Only the server broadcasts, so calls made on clients, such as from TurnOn or TurnOff,
		// send nothing.
		if(NetworkManager.IsServer())
		{
			photonView.RPC("RPCNotify", PhotonTargets.Others, IsActive, transform.position, transform.eulerAngles, Speed, m_gotoPos);
		}
	}

	[PunRPC]
	private void RPCNotify(bool a_isActive, Vector3 a_pos, Vector3 a_rotation, float a_speed, Vector3 a_gotoPos)
	{
		//Set active
		if(a_isActive)
		{
			// On a client, TurnOn only resets the flash and hit state, and the server's position,
			// rotation, speed and end point are applied below.
			TurnOn();
		}
		else if(!a_isActive)
		{
			TurnOff(true);
		}

		//Set direction
		transform.position = a_pos;
		transform.eulerAngles = a_rotation;
		Speed = a_speed;
		m_gotoPos = a_gotoPos;
	}

	public void TurnOff(bool a_notify=true)
	{
		IsActive = false;

		//Clear all list
		m_playersHit.Clear();

		//Notify
		if(a_notify) Notify();

		gameObject.SetActive(IsActive);
	}

	#endregion
}
