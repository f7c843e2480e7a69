/*
 * Covers the remaining stage pieces: the line's flash and sweep, the detection radius's spin,
 * Game's timed spawning on the host, and the menu keeping its enemy cycling out of view and back
 * on a peer that is not the host.
 */
using System;
using UnityEngine;
using Xunit;

public class StageTests
{
	[Fact]
	public void Line_FlashesThenSweepsAcrossEnlargingEachPlayerOnce()
	{
		GameObject root = TestScene.Load();
		Vector3 away = new Vector3(0, 20, 0);
		Player player = Layout.AddPlayer(root, 1, away);
		EnemyLine line = Layout.AddLine(root, 2);
		root.SetActive(true);
		line.TurnOff(false);

		line.TurnOn();
		Vector3 start = line.transform.position;
		// An x angle of 0 means the line travels along x. Otherwise it travels along y.
		bool horizontal = line.transform.eulerAngles.x == 0;
		float along = horizontal ? start.x : start.y, across = horizontal ? start.y : start.x;
		float edge = horizontal ? TestScene.HalfWidth : TestScene.HalfHeight, offset = 75 * TestScene.UnitsPerPixel;
		// The line starts 75 pixels inside the edge along its travel axis, and within 75 pixels of
		// the centre across it.
		Assert.Equal(edge - offset, Math.Abs(along), 3);
		Assert.InRange(Math.Abs(across), 0, offset);
		Assert.InRange(line.Speed, line.m_speedMin, line.m_speedMax);

		//Harmless while it flashes
		player.transform.position = start;
		TestScene.Run(TestScene.Frame);
		player.transform.position = away;
		// During the flash the line neither hurts nor moves, until just past m_flashTimeMax.
		TestScene.Run(line.m_flashTimeMax - 0.1f);
		Assert.False(line.Attacking);
		TestScene.AssertClose(start, line.transform.position);
		TestScene.Run(0.2f);
		Assert.True(line.Attacking);

		//Each touch in one sweep enlarges once
		for(int i = 0; i < 2; i++)
		{
			player.transform.position = line.transform.position;
			TestScene.Run(TestScene.Frame);
			player.transform.position = away;
			TestScene.Run(TestScene.Frame);
		}
		// A scale of 1.5 means a single IncreasePlayerSize(1.5) for both touches; a second call
		// would give 2.25.
		Assert.Equal(1.5f, player.transform.localScale.x, 4);

		//Turns off at its destination past the far edge
		Assert.True(TestScene.RunUntil(() => !line.IsActive, 10));
		Vector3 end = line.transform.position;
		// The sign flips, so the line ends on the far side, at most 0.25 short of 75 pixels past
		// that edge.
		Assert.InRange(-Math.Sign(along) * (horizontal ? end.x : end.y), edge + offset - 0.25f, edge + offset);
		Assert.Equal(across, horizontal ? end.y : end.x, 3);
	}

	[Fact]
	public void DetectionRadius_SpinsItsSpriteAndNotItsCollider()
	{
		GameObject root = TestScene.Load();
		EnemyDetectionRadius radius = Layout.AddDetectionRadius(root, null, 1);
		radius.m_rotationSpeed = 90;
		root.SetActive(true);

		TestScene.Run(1);
		// At 90 degrees a second for one second, the sprite turns 90 while the collider's object
		// stays at 0.
		Assert.Equal(90, radius.m_sprite.transform.eulerAngles.z, 2);
		Assert.Equal(0, radius.transform.eulerAngles.z);
	}

	[Fact]
	public void Game_TurnsARegisteredEnemyOnAfterItsIntervalOnlyOnTheHost()
	{
		GameObject root = TestScene.Load();
		Game game = TestScene.AddGame(root);
		game.m_spawnInterval = 1;
		Enemy enemy = Layout.AddEnemy(root, 1);
		root.SetActive(true);

		PhotonNetwork.isMasterClient = false;
		// Game.Update returns before the timer grows on a peer that is not the host. So after
		// switching, 0.9 s is still short of the interval and 1.1 s is enough.
		TestScene.Run(1.5f);
		Assert.False(enemy.IsActive);

		PhotonNetwork.isMasterClient = true;
		TestScene.Run(0.9f);
		Assert.False(enemy.IsActive);
		TestScene.Run(0.2f);
		Assert.True(enemy.IsActive);
	}

	[Fact]
	public void Menu_KeepsItsEnemiesFlyingOnAPeerThatIsNotTheHost()
	{
		GameObject root = TestScene.Load(ConstantObj.SceneMenu);
		// UIMainMenu.Update has no host check, so the menu works on any peer.
		PhotonNetwork.isMasterClient = false;
		UIMainMenu menu = Layout.Child(root, "UIMainMenu").AddComponent<UIMainMenu>();
		Enemy enemy = Layout.AddEnemy(root, 1);
		menu.m_enemies.Add(enemy);
		root.SetActive(true);

		for(int i = 0; i < 2; i++)
		{
			TestScene.Run(TestScene.Frame);
			Vector3 pos = enemy.transform.position;
			Assert.True(enemy.IsActive);
			// After each TurnOn the enemy is placed beyond a corner again.
			Assert.True(Math.Abs(pos.x) > TestScene.HalfWidth && Math.Abs(pos.y) > TestScene.HalfHeight);

			Assert.True(TestScene.RunUntil(() => !enemy.IsActive, 30));
			Assert.False(menu.IsWithinWorldBounds(enemy.transform.position, new Vector2(1, 1)));
		}
	}
}
