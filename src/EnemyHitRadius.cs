/*
 * A trigger on an enemy's hit area that decides what happens to each collider that enters. If the
 * collider is the detection area of a line that is already attacking, the enemy wipes itself out.
 * If it belongs to another enemy, the chase can spread to it. Any other Actor is hit.
 * Single-player and multiplayer use different rules for spreading the chase.
 */
using UnityEngine;

public class EnemyHitRadius : MonoBehaviour 
{
	#region Declaration
	
	//===================================================================
	//Variables
	//===================================================================
	public Actor m_owner;

	/// <summary>
	/// Only read in single-player, where it lets a chasing enemy pass its target on to neighbouring
	/// enemies.
	/// </summary>
	public bool m_warnOthers;
	
	#endregion
	
	#region Functions

	private void OnTriggerEnter2D(Collider2D a_obj)
	{
		if(!NetworkManager.IsMultiplayerGame())
		{
			// Wipeout only acts on the server, so on other machines this branch does nothing.
			if(m_owner && m_owner.GetComponent<Enemy>() && a_obj.GetComponent<EnemyDetectionRadius>() 
			   && a_obj.GetComponent<EnemyDetectionRadius>().m_owner 
			   && a_obj.GetComponent<EnemyDetectionRadius>().m_owner.GetComponent<EnemyLine>() 
			   && a_obj.GetComponent<EnemyDetectionRadius>().m_owner.GetComponent<EnemyLine>().Attacking) {
				// if overlapping with a line that's already attacking
				m_owner.GetComponent<Enemy>().Wipeout();
			}
			// if already aware of the player, aim for them instantly instead
			else if(m_warnOthers 
			   && m_owner && m_owner.GetComponent<Enemy>() 
			   && m_owner.GetComponent<Enemy>().PlayerDetected 
			   && a_obj.GetComponent<EnemyDetectionRadius>() 
			   && a_obj.GetComponent<EnemyDetectionRadius>().m_owner 
			   && a_obj.GetComponent<EnemyDetectionRadius>().m_owner.GetComponent<Enemy>()) {
				// Passes this enemy's own Target with the secondary-hit flag. AimForPlayer ignores
				// a null, remote, dead or already-chased target.
				a_obj.GetComponent<EnemyDetectionRadius>().m_owner.GetComponent<Enemy>().AimForPlayer(m_owner.GetComponent<Enemy>().Target, true);
			}
			else if(m_owner && a_obj.GetComponent<Actor>())
			{
				// Enemy.Hit ignores non-players, so contact with other Actors has no effect for
				// enemies.
				m_owner.Hit(a_obj.GetComponent<Actor>());
			}
		}
		else
		{
			// In multiplayer there is no chain through m_warnOthers. The chase starts only when
			// the entering object carries both a Player and an EnemyDetectionRadius owned by an
			// Enemy.
			if(m_owner && m_owner.GetComponent<Enemy>() 
			   && a_obj.GetComponent<EnemyDetectionRadius>() 
			   && a_obj.GetComponent<EnemyDetectionRadius>().m_owner 
			   && a_obj.GetComponent<EnemyDetectionRadius>().m_owner.GetComponent<EnemyLine>() 
			   && a_obj.GetComponent<EnemyDetectionRadius>().m_owner.GetComponent<EnemyLine>().Attacking) {
				m_owner.GetComponent<Enemy>().Wipeout();
			}
			else if (m_owner && m_owner.GetComponent<Enemy>() 
			         && a_obj.GetComponent<EnemyDetectionRadius>() 
			         && a_obj.GetComponent<EnemyDetectionRadius>().m_owner 
			         && a_obj.GetComponent<EnemyDetectionRadius>().m_owner.GetComponent<Enemy>() 
			         && a_obj.GetComponent<Player>()) {
				a_obj.GetComponent<EnemyDetectionRadius>().m_owner.GetComponent<Enemy>().AimForPlayer(a_obj.GetComponent<Player>());
			}
			else if(m_owner && a_obj.GetComponent<Actor>())
			{
				m_owner.Hit(a_obj.GetComponent<Actor>());
			}
		}
	}

	#endregion
}
