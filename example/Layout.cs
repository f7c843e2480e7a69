using UnityEngine;

/// <summary>
/// Lays out in code what the game's scenes and prefabs hold; placeholder art is a SpriteRenderer with no sprite.
/// Everything goes under an inactive root, activated last, so that each Awake sees a finished layout.
/// </summary>
public static class Layout
{
	#region Functions

	public static GameObject Root()
	{
		GameObject root = new GameObject("Scene");
		root.SetActive(false);
		return root;
	}

	public static GameObject Child(GameObject a_parent, string a_name)
	{
		GameObject obj = new GameObject(a_name);
		obj.transform.parent = a_parent.transform;
		return obj;
	}

	public static Camera AddCamera(GameObject a_root)
	{
		GameObject obj = Child(a_root, "Camera");
		obj.transform.position = new Vector3(0, 0, -10);
		obj.AddComponent<WorldCamera>();
		return obj.AddComponent<Camera>();
	}

	public static Player AddPlayer(GameObject a_root, int a_viewID, Vector3 a_pos)
	{
		GameObject obj = Child(a_root, "Player");
		obj.transform.position = a_pos;
		obj.AddComponent<PhotonView>().viewID = a_viewID;
		obj.AddComponent<CircleCollider2D>().radius = 0.3f;
		return obj.AddComponent<Player>();
	}

	//Two levels, the second one faster
	public static Enemy AddEnemy(GameObject a_root, int a_viewID)
	{
		GameObject obj = Child(a_root, "Enemy");
		obj.AddComponent<PhotonView>().viewID = a_viewID;
		Enemy enemy = obj.AddComponent<Enemy>();

		for(int i = 0; i < 2; i++)
		{
			GameObject levelObj = Child(obj, "Level" + i);
			EnemyLevel level = levelObj.AddComponent<EnemyLevel>();
			level.m_speedMin = 2 + i;
			level.m_speedMax = 3 + i;
			level.m_detectionSpeed = 4 + i;
			level.m_detectionSprite = AddDetectionRadius(levelObj, enemy, 3).m_sprite;
			level.m_passiveEffects = Child(levelObj, "PassiveEffects");
			level.m_aggressiveEffects = Child(levelObj, "AggressiveEffects");

			GameObject tail = Child(levelObj, "Tail");
			tail.AddComponent<SpriteRenderer>();
			tail.AddComponent<Tail>();

			GameObject hitObj = Child(levelObj, "HitRadius");
			hitObj.AddComponent<CircleCollider2D>().radius = 0.4f;
			EnemyHitRadius hit = hitObj.AddComponent<EnemyHitRadius>();
			hit.m_owner = enemy;
			hit.m_warnOthers = true;

			GameObject bombObj = Child(levelObj, "Bomb");
			bombObj.AddComponent<SpriteRenderer>();
			level.m_bomb = bombObj.AddComponent<EnemyBomb>();
			level.m_bomb.m_bombSprite2 = Child(bombObj, "Sprite2").AddComponent<SpriteRenderer>();
			AddDetectionRadius(bombObj, level.m_bomb, 0.5f);

			enemy.m_enemyLevels.Add(level);
		}
		return enemy;
	}

	//Turn it off once the root is active: its view is awake, the line waits for the game to turn it on
	public static EnemyLine AddLine(GameObject a_root, int a_viewID)
	{
		GameObject obj = Child(a_root, "Line");
		obj.AddComponent<PhotonView>().viewID = a_viewID;
		EnemyLine line = obj.AddComponent<EnemyLine>();
		AddDetectionRadius(obj, line, 1);
		return line;
	}

	//The sprite sits on a child, so that only the sprite spins
	public static EnemyDetectionRadius AddDetectionRadius(GameObject a_parent, Actor a_owner, float a_radius)
	{
		GameObject obj = Child(a_parent, "DetectionRadius");
		obj.AddComponent<CircleCollider2D>().radius = a_radius;
		EnemyDetectionRadius detection = obj.AddComponent<EnemyDetectionRadius>();
		detection.m_owner = a_owner;
		detection.m_sprite = Child(obj, "Sprite").AddComponent<SpriteRenderer>();
		return detection;
	}

	#endregion
}
