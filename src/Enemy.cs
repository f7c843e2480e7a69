/*
 * Runs an enemy that enters from off-screen, drifts across the play area and switches to chasing a
 * player once it detects one, with its state mirrored to other clients through Photon RPCs. TurnOn
 * enables the child EnemyLevel chosen by m_currentLevel. On the server or in the menu scene it
 * also places the enemy at a random off-screen corner and calls DetermineDirection, which hands a
 * heading and speed to Setup. Update then steers toward IdealDir every frame. Detection goes
 * through AimForPlayer and SetStatus, and Notify picks either the full-state RPC or the
 * status-only RPC.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Enemy : Actor
{
	#region Enums

	/// <summary>
	/// SetStatus maps PASSIVE to PlayerDetected false and AGGRESSIVE to PlayerDetected true, and
	/// switches the level's visuals to match.
	/// </summary>
	public enum Status
	{
		PASSIVE,
		AGGRESSIVE
	};

	#endregion

	#region Declaration

	//===================================================================
	//Properties
	//===================================================================
	private float m_activeTimeThreshold = 2f;

	//===================================================================
	//Variables
	//===================================================================
	public int m_currentLevel;
	/// <summary>
	/// Stays null until TurnOn assigns a level. While it is null, Update, DetermineDirection,
	/// AimForPlayer and SetStatus all return early.
	/// </summary>
	private EnemyLevel m_currentEnemyLevel;
	/// <summary>
	/// Indexed by m_currentLevel. TurnOn keeps the current level object when the index is out of
	/// range.
	/// </summary>
	public List<EnemyLevel> m_enemyLevels = new List<EnemyLevel>();

	#endregion

	#region Getter and Setters

	private Enemy.Status CurrentStatus { get; set; }

	/// <summary>
	/// Seconds since the last Setup or TurnOn. The off-screen shut-off waits until this passes the
	/// 2 s threshold, so an enemy that spawns outside the bounds has time to enter.
	/// </summary>
	public float ActiveTime { get; set; }

	public bool PlayerDetected { get; set; }

	public Player Target { get; set; }

	/// <summary>
	/// Not normalised. It can be a world point (DetermineDirection) or an offset to a player
	/// (AimForPlayer), and Update only uses it as a target facing.
	/// </summary>
	public Vector3 IdealDir { get; set; }

	#endregion

	#region Start Up

	public override void Awake()
	{
		base.Awake();

		//Turn off enemy levels
		for(int i=0; i < transform.childCount; i++)
		{
			// Only direct children are checked; deeper descendants keep their current state.
			if(transform.GetChild(i).GetComponent<EnemyLevel>())
			{
				transform.GetChild(i).GetComponent<EnemyLevel>().TurnOff();
			}
		}

		//Set properties
		ActiveTime = 0;
		Target = null;

		SetStatus(Enemy.Status.PASSIVE);

		//Register to the game
		if(Game.Instance)
		{
			// Registration is skipped when there is no Game instance, for example in the menu
			// scene.
			Game.Instance.RegisterActor(this);
		}
	}

	#endregion

	#region Update

	public override void Update()
	{
		//Update position & direction
		if(!m_currentEnemyLevel)
		{
			return;
		}

		// The forward vector eases toward IdealDir by turningSpeed*dt each frame. For example,
		// turningSpeed 2 at 60 fps gives t≈0.033, which closes about 3% of the remaining gap per
		// frame. Because the movement uses the unit forward vector, the enemy moves exactly Speed
		// units per second.
		transform.forward = Vector3.Lerp(transform.forward, IdealDir, m_currentEnemyLevel.m_turningSpeed * Time.deltaTime);
		transform.position += transform.forward * Speed * Time.deltaTime;

		//Change Z-pos
		Vector3 updatedPos = transform.position;
		// Keeps the enemy on the z=0 gameplay plane whatever z the direction had.
		updatedPos.z = 0;
		transform.position = updatedPos;

		//Increase Active Time
		ActiveTime += Time.deltaTime;

		//Turn off if outside of the world bounds
		if(Game.Instance)
		{
			// Leaving the bounds (with a 1x1 margin) passes a_initialOff=true, so the exit does
			// not count as a kill and the level is not advanced. The menu branch below does the
			// same check against the menu's bounds when no Game exists.
			if(!Game.Instance.IsWithinWorldBounds(transform.position, new Vector2(1f, 1f)) && ActiveTime > m_activeTimeThreshold)
			{
				TurnOff(true, true);
			}
		}
		else if(UIMainMenu.Instance && !UIMainMenu.Instance.IsWithinWorldBounds(transform.position, new Vector2(1f, 1f)) && ActiveTime > m_activeTimeThreshold)
		{
			TurnOff(true, true);
		}
	}

	#endregion

	#region Functions

	/// <summary>
	/// Picks a random screen pixel and converts it to world space. Each axis is then flipped to the
	/// side of the origin opposite the enemy, so an enemy at (-10, 6) that draws (-3, 2) heads for
	/// (3, -2) and crosses the middle. The point itself becomes the direction, measured from the
	/// world origin.
	/// </summary>
	public void DetermineDirection()
	{
		if(!m_currentEnemyLevel)
		{
			return;
		}

		//Obtain a random pos
		Vector3 randomPos = Vector3.zero;

		// The integer overload excludes the upper bound, so the values run from 0 to width-1.
		randomPos.x = UnityEngine.Random.Range(0, Screen.width);
		randomPos.y = UnityEngine.Random.Range(0, Screen.height);

		//Change world pos
		Camera cam = WorldCamera.Instance.GetComponent<Camera>();

		randomPos = cam.ScreenToWorldPoint(new Vector3(randomPos.x, randomPos.y, 0));

		// A coordinate of exactly zero on either side is left unflipped.
		if((transform.position.x < 0 && randomPos.x < 0) || (transform.position.x > 0 && randomPos.x > 0))
		{
			randomPos.x *= -1;
		}

		if((transform.position.y < 0 && randomPos.y < 0) || (transform.position.y > 0 && randomPos.y > 0))
		{
			randomPos.y *= -1;
		}

		//Generate a random speed
		float randomSpeed = UnityEngine.Random.Range(m_currentEnemyLevel.m_speedMin, m_currentEnemyLevel.m_speedMax);

		//Set direction and speed
		Setup(randomPos, randomSpeed);
	}

	/**
	 * In order for the enemy to work properly there must be an ideal direction and speed 
	 */
	public void Setup(Vector3 a_direction, float a_speed)
	{
		a_direction.z = transform.position.z;
		IdealDir = a_direction;
		ActiveTime = 0;
		Speed = a_speed;
	}

	/// <summary>
	/// Only a Player starts a chase, and only while the enemy is still passive. AimForPlayer
	/// repeats that check.
	/// </summary>
	public override void Detected(Actor a_actor)
	{
		if(a_actor.GetComponent<Player>() && !PlayerDetected)
		{
			AimForPlayer(a_actor.GetComponent<Player>());
		}
	}

	/// <summary>
	/// The chase is started only by the client that owns the player, and only if the enemy has a
	/// level, the player is alive and no chase is already running. That client then broadcasts the
	/// change through the status-only RPC. The heading is the offset from the enemy to the player,
	/// and the speed is the level's detection speed.
	/// </summary>
	public void AimForPlayer(Player a_player, bool a_secondaryHit=false)
	{
		if(!m_currentEnemyLevel)
		{
			return;
		}

		if(!a_player)
		{
			return;
		}

		if(!a_player.photonView.isMine)
		{
			return;
		}

		if(a_player.IsDead)
		{
			return;
		}

		if(PlayerDetected)
		{
			return;
		}

		Target = a_player;
		Setup(a_player.transform.position - transform.position, m_currentEnemyLevel.m_detectionSpeed);
		SetStatus(Enemy.Status.AGGRESSIVE, a_secondaryHit);

		//Reset bomb
		if(m_currentEnemyLevel.m_bomb)
		{
			// The reference is cleared after deployment, so a later aggression on the same level
			// does not drop the bomb again.
			m_currentEnemyLevel.m_bomb.Deploy();
			m_currentEnemyLevel.m_bomb = null;
		}

		//Notify
		Notify(false, a_secondaryHit, false, true);
	}

	/// <summary>
	/// Contact only matters with a Player; the player handles the outcome itself.
	/// </summary>
	public override void Hit(Actor a_actor)
	{
		if(a_actor.GetComponent<Player>())
		{
			a_actor.GetComponent<Player>().Hit(this);
		}
	}

	public override void OnDrawGizmos()
	{

	}

	public override void TurnOn()
	{
		base.TurnOn();

		//Determine current level
		if(m_currentLevel < m_enemyLevels.Count)
		{
			//Disable old
			if(m_currentEnemyLevel)
			{
				// The previous level object is disabled before the switch, so only one level is
				// visible at a time.
				m_currentEnemyLevel.TurnOff();
			}

			//Assign new
			m_currentEnemyLevel = m_enemyLevels[m_currentLevel];

			//Enable new
			m_currentEnemyLevel.TurnOn();
		}

		//Reset Properties
		SetStatus(Enemy.Status.PASSIVE);
		// The SetStatus call just above runs after the new level is assigned, so passive mode is
		// enabled on that level.
		ActiveTime = 0;
		Target = null;

		//Set position
		if(NetworkManager.IsServer() || SceneManagerHelper.ActiveSceneName == ConstantObj.SceneMenu)
		{
			// The spawn point is one of four corners, 50 px beyond the screen. On a 1920x1080
			// screen the choices are (-50,-50), (1970,-50), (-50,1130) and (1970,1130). Other
			// clients receive the position through RPCNotify.
			int offset = 50;
			Vector2 pos = new Vector2(0, 0);

			if(UnityEngine.Random.Range(0, 2) == 0) pos.x = 0 - offset;
			else pos.x = Screen.width + offset;

			if(UnityEngine.Random.Range(0, 2) == 0) pos.y = 0 - offset;
			else pos.y = Screen.height + offset;

			var cam = WorldCamera.Instance.GetComponent<Camera>();

			// Assigning to a Vector2 drops z, so the enemy is placed at z=0.
			pos = cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));

			transform.position = pos;

			//Set Direction
			DetermineDirection();
		}

		//Notify
		Notify(true, false, false, false);
	}

	/// <summary>
	/// a_initialOff=true means the enemy is being removed rather than destroyed. Otherwise the
	/// server advances the level and caps it at the last entry: with 3 levels, level 2 stays at 2,
	/// and an empty list returns to 0.
	/// </summary>
	public void TurnOff(bool a_notify=true, bool a_initialOff=false, bool a_resetBomb = false)
	{
		IsActive = false;

		//Increment current enemy level when a player successfully destroys it
		if(NetworkManager.IsServer() && !a_initialOff)
		{
			m_currentLevel++;
			
			//Revert back to last enemies
			if(m_currentLevel >= m_enemyLevels.Count)
			{
				m_currentLevel--;
			}
		}

		//Notify
		if(a_notify) Notify(true, false, a_resetBomb);

		gameObject.SetActive(IsActive);
	}

	/// <summary>
	/// Only the index and the bombs are reset. The active level object changes at the next TurnOn.
	/// </summary>
	public void Reset()
	{
		//Reset to original enemy
		m_currentLevel = 0;
		Target = null;

		//Reset bomb
		for(int i=0; i < m_enemyLevels.Count; i++)
		{
			if(m_enemyLevels[i])
			{
				m_enemyLevels[i].ResetBomb();
			}
		}
	}

	/// <summary>
	/// This counts as a destruction (a_initialOff false), so it advances the level, and it only
	/// runs on the server.
	/// </summary>
	public void Wipeout()
	{
		if(NetworkManager.IsServer())
		{
			TurnOff(true);
		}
	}

	public void SetStatus(Enemy.Status a_status, bool a_secondaryHit=false)
	{
		if(!m_currentEnemyLevel)
		{
			return;
		}

		CurrentStatus = a_status;

		switch(CurrentStatus)
		{
		case Enemy.Status.PASSIVE:
			PlayerDetected = false;
			m_currentEnemyLevel.EnablePassive();
			break;

		case Enemy.Status.AGGRESSIVE:
			m_currentEnemyLevel.EnableAgressive();
			PlayerDetected = true;
			break;
		}
	}

	#endregion

	#region Photon Funcs

	/// <summary>
	/// With a_checkIsServer set, the full state is sent only from the server. Otherwise the
	/// status-only RPC is sent from any client, such as the player owner in AimForPlayer. targetID
	/// is -1 with no target, and the bomb position is zero with no bomb reference.
	/// </summary>
	private void Notify(bool a_checkIsServer, bool a_secondaryHit=false, bool a_resetBomb = false, bool a_deloyBomb = false)
	{
		int targetID = -1; 

		if(Target)
		{
			targetID = Target.photonView.viewID;
		}

		Vector3 bombDeployPos = Vector3.zero;
		if(m_currentEnemyLevel && m_currentEnemyLevel.BombReference)
		{
			bombDeployPos = m_currentEnemyLevel.BombReference.transform.position;
		}

		if(a_checkIsServer)
		{
			if(NetworkManager.IsServer())
			{
				photonView.RPC("RPCNotify", PhotonTargets.Others, IsActive, transform.position, IdealDir, transform.forward, Speed, ActiveTime, CurrentStatus, targetID, a_secondaryHit, m_currentLevel, a_resetBomb, a_deloyBomb, bombDeployPos);
			}
		}
		else
		{
			photonView.RPC("RPCNotifyStatus", PhotonTargets.Others, IdealDir, transform.forward, Speed, CurrentStatus, targetID, a_secondaryHit, a_deloyBomb, bombDeployPos);
		}
	}

	/// <summary>
	/// Receivers run their own TurnOn or TurnOff first and then overwrite the result with the
	/// server's values. TurnOff(false) avoids sending a notification back.
	/// </summary>
	[PunRPC]
	private void RPCNotify(bool a_isActive, Vector3 a_pos, Vector3 a_idealDir, Vector3 a_forward, float a_speed, float a_activeTime, Enemy.Status a_status, int a_targetID, bool a_secondaryHit, int a_currentLevel, bool a_resetBomb, bool a_deloyBomb, Vector3 a_bombDeployPos)
	{
		//Set active
		if(a_isActive)
		{
			TurnOn();
		}
		else if(!a_isActive)
		{
			TurnOff(false);
		}
		
		//Set direction
		IdealDir = a_idealDir;
		transform.position = a_pos;
		transform.forward = a_forward;
		Speed = a_speed;
		// SetStatus acts on whatever level object is active at this point.
		SetStatus(a_status, a_secondaryHit);
		ActiveTime = a_activeTime;

		//Set level
		m_currentLevel = a_currentLevel;

		//Reset bomb
		if(a_resetBomb)
		{
			for(int i=0; i < m_enemyLevels.Count; i++)
			{
				if(m_enemyLevels[i])
				{
					m_enemyLevels[i].ResetBomb();
				}
			}
		}

		//Set target
		if(Game.Instance)
		{
			Target = Game.Instance.GetPlayer(a_targetID);
		}

		//Deploy bomb
		if(a_deloyBomb && m_currentEnemyLevel && m_currentEnemyLevel.m_bomb)
		{
			// The bomb is moved to the sender's drop position so that every client shows it in the
			// same place.
			m_currentEnemyLevel.m_bomb.Deploy();
			m_currentEnemyLevel.m_bomb.transform.position = a_bombDeployPos;
			m_currentEnemyLevel.m_bomb = null;
		}
	}

	/// <summary>
	/// A lighter update sent on aggression, which leaves position, active state and level
	/// unchanged.
	/// </summary>
	[PunRPC]
	private void RPCNotifyStatus(Vector3 a_idealDir, Vector3 a_forward, float a_speed, Enemy.Status a_status, int a_targetID, bool a_secondaryHit, bool a_deloyBomb, Vector3 a_bombDeployPos)
	{
		//Set direction
		IdealDir = a_idealDir;
		transform.forward = a_forward;
		Speed = a_speed;
		SetStatus(a_status, a_secondaryHit);
		
		//Set target
		if(Game.Instance)
		{
			Target = Game.Instance.GetPlayer(a_targetID);
		}
		
		//Deploy bomb
		if(a_deloyBomb && m_currentEnemyLevel && m_currentEnemyLevel.m_bomb)
		{
			m_currentEnemyLevel.m_bomb.Deploy();
			m_currentEnemyLevel.m_bomb.transform.position = a_bombDeployPos;
			m_currentEnemyLevel.m_bomb = null;
		}
	}

	#endregion
}
