/*
 * Checks Enemy's behaviour in scenes built with Layout: where TurnOn puts it, how it steers and is
 * culled, when it charges a player and drops its bomb, what contact and an attacking line do, and
 * how levels and bombs carry across kills and resets. Each test loads a scene, builds its objects,
 * activates the root, and then either steps frames or calls the enemy's methods directly.
 */
using System;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	[Fact]
	public void TurnOn_PlacesItBeyondACornerThenItWandersUntilCulled()
	{
		GameObject root = TestScene.Load();
		Game game = TestScene.AddGame(root);
		Enemy enemy = Layout.AddEnemy(root, 1);
		root.SetActive(true);
		EnemyLevel level = enemy.m_enemyLevels[0];

		enemy.TurnOn();
		Vector3 pos = enemy.transform.position;
		// Both axes sit 50 screen pixels past the edge of the view, so the enemy starts just
		// outside a corner.
		Assert.Equal(TestScene.HalfWidth + 50 * TestScene.UnitsPerPixel, Math.Abs(pos.x), 3);
		Assert.Equal(TestScene.HalfHeight + 50 * TestScene.UnitsPerPixel, Math.Abs(pos.y), 3);
		// Each component of IdealDir has the opposite sign to the start position. For example, a
		// start at (+x, -y) needs IdealDir.x ≤ 0 and IdealDir.y ≥ 0, so the heading points back
		// into view.
		Assert.True(enemy.IdealDir.x * pos.x <= 0 && enemy.IdealDir.y * pos.y <= 0);
		Assert.InRange(enemy.Speed, level.m_speedMin, level.m_speedMax);
		Assert.True(level.gameObject.activeSelf && !enemy.PlayerDetected && enemy.Target == null && enemy.ActiveTime == 0);

		//One frame bends the heading and moves along it
		Vector3 forward = Vector3.Lerp(enemy.transform.forward, enemy.IdealDir, level.m_turningSpeed * TestScene.Frame).normalized;
		TestScene.Run(TestScene.Frame);
		TestScene.AssertClose(forward, enemy.transform.forward);
		Vector3 moved = forward * enemy.Speed * TestScene.Frame;
		// The expected z is 0 even though the step includes moved.z, so the enemy is expected to
		// stay in the plane.
		TestScene.AssertClose(new Vector3(pos.x + moved.x, pos.y + moved.y, 0), enemy.transform.position);

		Assert.True(TestScene.RunUntil(() => !enemy.IsActive, 30));
		Assert.False(enemy.gameObject.activeSelf);
		// The enemy is only culled once it is outside the view widened by one unit on each side.
		Assert.False(game.IsWithinWorldBounds(enemy.transform.position, new Vector2(1, 1)));
	}

	[Fact]
	public void Culling_WaitsForTwoSecondsAliveAndCountsNoKill()
	{
		GameObject root = TestScene.Load();
		TestScene.AddGame(root);
		Enemy enemy = Layout.AddEnemy(root, 1);
		root.SetActive(true);

		enemy.TurnOn();
		// x = 30 is far outside the view, yet the enemy stays on at 1.9 s. It is only culled after
		// 2.1 s, and culling counts no kill.
		enemy.transform.position = new Vector3(30, 0, 0);
		TestScene.Run(1.9f);
		Assert.True(enemy.IsActive);
		TestScene.Run(0.2f);
		Assert.False(enemy.IsActive);
		Assert.Equal(0, enemy.m_currentLevel);
	}

	[Fact]
	public void PlayerInDetectionRadius_EnemyChargesItAndDropsItsBomb()
	{
		GameObject root = TestScene.Load();
		Player player = Layout.AddPlayer(root, 1, Vector3.zero);
		Enemy enemy = Layout.AddEnemy(root, 2);
		root.SetActive(true);
		EnemyLevel level = enemy.m_enemyLevels[0];
		EnemyBomb bomb = level.m_bomb;

		enemy.TurnOn();
		// The enemy is 2 units from the player at the origin, inside the radius of 3 that Layout
		// gives level 0's detection, so one frame is enough.
		enemy.transform.position = new Vector3(2, 0, 0);
		TestScene.Run(TestScene.Frame);

		Assert.Same(player, enemy.Target);
		Assert.True(enemy.PlayerDetected);
		Assert.Equal(level.m_detectionSpeed, enemy.Speed);
		Assert.True(enemy.IdealDir.normalized.x < -0.99f);
		Assert.False(level.m_detectionSprite.enabled);
		Assert.False(level.m_passiveEffects.activeSelf);
		Assert.True(level.m_aggressiveEffects.activeSelf);
		// Index 3 depends on Layout's order under each level: DetectionRadius, PassiveEffects,
		// AggressiveEffects, then Tail. Reordering Layout breaks this test.
		Tail tail = level.transform.GetChild(3).GetComponent<Tail>();
		Assert.Equal(tail.m_aggressiveColor, tail.GetComponent<SpriteRenderer>().color);
		Assert.True(bomb.IsActive);
		Assert.Null(level.m_bomb);
	}

	[Fact]
	public void AimForPlayer_RefusesNoLevelMissingRemoteDeadAndASecondPlayer()
	{
		GameObject root = TestScene.Load();
		Player remote = Layout.AddPlayer(root, 1, Vector3.zero);
		Player dead = Layout.AddPlayer(root, 2, Vector3.zero);
		Player first = Layout.AddPlayer(root, 3, Vector3.zero);
		Player second = Layout.AddPlayer(root, 4, Vector3.zero);
		Enemy enemy = Layout.AddEnemy(root, 5);
		root.SetActive(true);
		remote.photonView.isMine = false;
		dead.IsDead = true;

		// This first call comes before TurnOn and must leave no target. The null player, the
		// player whose view is not its own and the dead player are refused as well.
		enemy.AimForPlayer(first);
		enemy.TurnOn();
		enemy.AimForPlayer(null);
		enemy.AimForPlayer(remote);
		enemy.AimForPlayer(dead);
		Assert.False(enemy.PlayerDetected);
		Assert.Null(enemy.Target);

		enemy.AimForPlayer(first);
		enemy.AimForPlayer(second);
		Assert.Same(first, enemy.Target);
	}

	[Fact]
	public void Contact_KillsThePlayerAndAnAttackingLineWipesTheEnemyOut()
	{
		GameObject root = TestScene.Load();
		Player player = Layout.AddPlayer(root, 1, Vector3.zero);
		Enemy enemy = Layout.AddEnemy(root, 2);
		EnemyLine line = Layout.AddLine(root, 3);
		root.SetActive(true);
		line.TurnOff(false);

		enemy.TurnOn();
		// The two are 0.5 apart, less than the 0.3 + 0.4 radii Layout gives the player and the
		// HitRadius.
		enemy.transform.position = new Vector3(0.5f, 0, 0);
		TestScene.Run(TestScene.Frame);
		Assert.True(player.IsDead);

		line.TurnOn();
		line.Attacking = true;
		line.transform.position = enemy.transform.position;
		TestScene.Run(TestScene.Frame);
		Assert.False(enemy.IsActive);
		// A wipeout by the line counts as a kill, moving the level from 0 to 1.
		Assert.Equal(1, enemy.m_currentLevel);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AggressiveEnemy_WarnsAnotherItTouchesOnlyInSinglePlayer(bool a_offline)
	{
		GameObject root = TestScene.Load();
		PhotonNetwork.offlineMode = a_offline;
		Player player = Layout.AddPlayer(root, 1, Vector3.zero);
		Enemy warner = Layout.AddEnemy(root, 2);
		Enemy other = Layout.AddEnemy(root, 3);
		root.SetActive(true);

		warner.TurnOn();
		other.TurnOn();
		// Both enemies are more than 3 units from the player, so the other enemy can learn of the
		// player only through the warner one unit away.
		warner.transform.position = new Vector3(6, 0, 0);
		other.transform.position = new Vector3(7, 0, 0);
		warner.AimForPlayer(player);
		TestScene.Run(TestScene.Frame);

		Assert.Equal(a_offline, other.PlayerDetected);
		Assert.Same(a_offline ? player : null, other.Target);
	}

	[Fact]
	public void Kills_MoveTheLevelOn_ResetGoesBackAndRestoresTheBombs()
	{
		GameObject root = TestScene.Load();
		Game game = TestScene.AddGame(root);
		Player player = Layout.AddPlayer(root, 1, Vector3.zero);
		Enemy enemy = Layout.AddEnemy(root, 2);
		root.SetActive(true);
		EnemyLevel level0 = enemy.m_enemyLevels[0], level1 = enemy.m_enemyLevels[1];
		EnemyBomb bomb0 = level0.m_bomb, bomb1 = level1.m_bomb;
		// The enemy is in Game's list with no RegisterActor call here, and neither level shows
		// before TurnOn.
		Assert.Contains(enemy, game.m_actors);
		Assert.False(level0.gameObject.activeSelf || level1.gameObject.activeSelf);

		enemy.TurnOn();
		enemy.AimForPlayer(player);
		enemy.Wipeout();
		Assert.Equal(1, enemy.m_currentLevel);
		enemy.TurnOn();
		Assert.False(level0.gameObject.activeSelf);
		Assert.True(level1.gameObject.activeSelf);
		enemy.AimForPlayer(player);

		// Reset must undo both drops, from level 0's aim and from level 1's aim, and put each bomb
		// back on its own level.
		enemy.Reset();
		Assert.Equal(0, enemy.m_currentLevel);
		Assert.Null(enemy.Target);
		Assert.False(bomb0.IsActive || bomb1.IsActive);
		Assert.Same(bomb0, level0.m_bomb);
		Assert.Same(bomb1, level1.m_bomb);
	}

	[Fact]
	public void Level_IsClampedKeptWhenOutOfRangeAndMovedOnlyByTheHost()
	{
		GameObject root = TestScene.Load();
		Enemy enemy = Layout.AddEnemy(root, 1);
		root.SetActive(true);

		enemy.TurnOn();
		enemy.Wipeout();
		enemy.TurnOn();
		enemy.Wipeout();
		// Two kills with two levels leave the level at 1, the last index.
		Assert.Equal(1, enemy.m_currentLevel);

		enemy.m_currentLevel = 5;
		enemy.TurnOn();
		Assert.True(enemy.m_enemyLevels[1].gameObject.activeSelf);
		Assert.False(enemy.m_enemyLevels[0].gameObject.activeSelf);

		// On a peer that is not the host, turning off must not move the level.
		PhotonNetwork.isMasterClient = false;
		enemy.m_currentLevel = 0;
		enemy.TurnOff();
		Assert.Equal(0, enemy.m_currentLevel);
	}

	[Fact]
	public void Bomb_StaysWhereDroppedFlashesHitsAPlayerAndIsReset()
	{
		GameObject root = TestScene.Load();
		Player player = Layout.AddPlayer(root, 1, new Vector3(8, 0, 0));
		Enemy enemy = Layout.AddEnemy(root, 2);
		root.SetActive(true);
		EnemyLevel level = enemy.m_enemyLevels[0];
		EnemyBomb bomb = level.m_bomb;

		enemy.TurnOn();
		enemy.transform.position = new Vector3(-4, 0, 0);
		enemy.AimForPlayer(player);
		Assert.True(bomb.gameObject.activeSelf);
		// The dropped bomb is detached from the enemy, so it stays at (-4, 0) while the enemy
		// flies on.
		Assert.Null(bomb.transform.parent);

		TestScene.Run(1);
		TestScene.AssertClose(new Vector3(-4, 0, 0), bomb.transform.position);
		// The second sprite's alpha follows |sin(2t)|; at a time of 1 s that is about 0.909.
		Assert.Equal(Math.Abs(Math.Sin(Time.time * 2)), bomb.m_bombSprite2.color.a, 4);

		// Touching the dropped bomb kills through the bomb's own detection radius of 0.5.
		player.transform.position = bomb.transform.position;
		TestScene.Run(TestScene.Frame);
		Assert.True(player.IsDead);

		level.ResetBomb();
		Assert.False(bomb.gameObject.activeSelf);
		Assert.Same(bomb, level.m_bomb);
	}
}
