/*
 * Switches one enemy between passive and aggressive looks and resets its tail pieces to match.
 * Awake gathers the Tail on each object in its own hierarchy and, if a bomb is assigned, keeps a
 * reference and turns that bomb off. EnablePassive and EnableAgressive toggle the detection sprite
 * and effect objects, then reset every gathered tail.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyLevel : MonoBehaviour
{
    public SpriteRenderer m_detectionSprite;
	
	public float m_detectionSpeed = 1.0f;
    public float m_speedMin = 5.0f;
    public float m_speedMax = 5.0f;
    public float m_turningSpeed = 1f;
	
	public GameObject m_passiveEffects;
	public GameObject m_aggressiveEffects;
	
	public EnemyBomb m_bomb;
	
	private List<Tail> m_tailPieces = new List<Tail>();
	
    /// <summary>
    /// Set only in Awake from m_bomb, so ResetBomb can restore that same bomb into m_bomb.
    /// </summary>
    public EnemyBomb BombReference { get; private set; }
	// Use this for initialization
	void Awake () 
	{
		FindAllTailPieces(gameObject);
        if (m_bomb)
        {
            this.BombReference = m_bomb;
            m_bomb.TurnOff();
        }
	}

    public void TurnOff()
    {
        this.gameObject.SetActive(false);
    }

    public void TurnOn()
    {
        this.gameObject.SetActive(true);
    }
	
	public void EnablePassive()
	{
		m_detectionSprite.enabled = true;
		m_passiveEffects.SetActive(true);
		m_aggressiveEffects.SetActive(false);
		ResetTailPieces(Enemy.Status.PASSIVE);
	}
	
	public void EnableAgressive()
	{
		m_detectionSprite.enabled = false;
		m_passiveEffects.SetActive(false);
		m_aggressiveEffects.SetActive(true);
		ResetTailPieces(Enemy.Status.AGGRESSIVE);
	}

	public void FindAllTailPieces(GameObject a_obj)
	{
		// Checks the object before its children, so the list is in depth-first pre-order: the root
		// first, then each child's subtree in sibling order.
		if(a_obj.GetComponent<Tail>())
		{
			m_tailPieces.Add (a_obj.GetComponent<Tail>());
		}
		
		for(int i = 0; i < a_obj.transform.childCount; i++)
		{
			FindAllTailPieces(a_obj.transform.GetChild(i).gameObject);
		}
	}
	
	public void ResetTailPieces(Enemy.Status a_status)
	{
		
		for(int i = 0; i < m_tailPieces.Count; i++)
		{
			m_tailPieces[i].Reset(a_status);
		}
	}

    public void ResetBomb()
    {
        if (this.BombReference)
        {
            this.BombReference.Reset();
            this.m_bomb = this.BombReference;
        }
    }
}
