/*
 * Runs the game headless and offline: the menu scene for three simulated seconds, then the game
 * scene for twenty, each printing one status line per simulated second. Each scene is built
 * through Layout, and its root is switched on before Run steps the engine. Run needs the lists and
 * objects that Main built, and skips the player or line part of the line when given null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

/// <summary>
/// The start: the menu scene, then the game scene, offline single player, on the engine stand-in.
/// </summary>
public static class Program
{
	#region Start Up

	public static void Main()
	{
		// With offline mode on, NetworkManager.IsMultiplayerGame reports false in both scenes.
		PhotonNetwork.offlineMode = true;

		//Menu scene
		SceneManager.LoadScene(ConstantObj.SceneMenu);
		GameObject root = Layout.Root();
		Layout.AddCamera(root);
		UIMainMenu menu = Layout.Child(root, "UIMainMenu").AddComponent<UIMainMenu>();
		menu.m_enemies.Add(Layout.AddEnemy(root, 1));
		menu.m_enemies.Add(Layout.AddEnemy(root, 2));
		root.SetActive(true);
		Run(3, menu.m_enemies, null, null);

		//Game scene
		SceneManager.LoadScene(ConstantObj.SceneGame);
		root = Layout.Root();
		Layout.AddCamera(root);
		Game game = Layout.Child(root, "Game").AddComponent<Game>();
		// View ids 1 to 4 repeat the menu's ids. PhotonView.Find skips the menu's views because
		// objects made before the latest LoadScene read as false.
		Player player = Layout.AddPlayer(root, 1, new Vector3(0.5f, -0.5f, 0));
		List<Enemy> enemies = new List<Enemy> { Layout.AddEnemy(root, 2), Layout.AddEnemy(root, 3) };
		EnemyLine line = Layout.AddLine(root, 4);
		// Only the line is added to Game's list here. EnemyTests expects an enemy to end up in
		// that list with no such call.
		game.m_actors.Add(line);
		root.SetActive(true);
		line.TurnOff(false);
		Run(20, enemies, player, line);
	}

	#endregion

	#region Functions

	//Runs a_seconds of frames and prints what is seen once a simulated second
	private static void Run(int a_seconds, List<Enemy> a_enemies, Player a_player, EnemyLine a_line)
	{
		// Sixty fixed frames make one simulated second, so Run(3, ...) steps 180 frames and prints
		// at frames 60, 120 and 180.
		for(int frame = 1; frame <= a_seconds * 60; frame++)
		{
			Engine.Step(1f / 60);

			if(frame % 60 != 0)
			{
				continue;
			}

			string text = SceneManagerHelper.ActiveSceneName + " " + frame / 60 + "s";
			foreach(Enemy enemy in a_enemies)
			{
				text += " | enemy " + (enemy.IsActive ? Describe(enemy.transform.position) : "off") + " level " + enemy.m_currentLevel + " detected " + enemy.PlayerDetected + " bombs";
				foreach(EnemyLevel level in enemy.m_enemyLevels)
				{
					// A dropped bomb leaves m_bomb null, so its position is read through
					// BombReference instead.
					text += " " + (level.m_bomb ? "held" : "dropped " + Describe(level.BombReference.transform.position));
				}
			}
			if(a_player)
			{
				text += " | player dead " + a_player.IsDead + " scale " + a_player.transform.localScale.x;
			}
			if(a_line)
			{
				text += " | line " + (a_line.IsActive ? Describe(a_line.transform.position) : "off") + " attacking " + a_line.Attacking;
			}
			Console.WriteLine(text);
		}
	}

	private static string Describe(Vector3 a_pos)
	{
		// Prints one decimal under the current culture, so (2.04, -0.46) gives "(2.0, -0.5)", and
		// some cultures use a comma instead of the point.
		return string.Format("({0:0.0}, {1:0.0})", a_pos.x, a_pos.y);
	}

	#endregion
}
