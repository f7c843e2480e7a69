using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

//The engine stand-in is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Scenes for the tests: laid out with the example's Layout, run with frames on the engine stand-in.
/// </summary>
public static class TestScene
{
	public const float Frame = 1f / 60;
	public const float UnitsPerPixel = 10f / 720;
	public const float HalfWidth = 640 * UnitsPerPixel, HalfHeight = 5;

	//A new scene with a camera, offline single player on the host; activate the root once laid out
	public static GameObject Load(string a_scene = ConstantObj.SceneGame)
	{
		PhotonNetwork.offlineMode = true;
		PhotonNetwork.isMasterClient = true;
		SceneManager.LoadScene(a_scene);
		GameObject root = Layout.Root();
		Layout.AddCamera(root);
		return root;
	}

	//A game that spawns nothing by itself
	public static Game AddGame(GameObject a_root)
	{
		Game game = Layout.Child(a_root, "Game").AddComponent<Game>();
		game.m_spawnInterval = 1000;
		return game;
	}

	public static void Run(float a_seconds)
	{
		for(int i = 0; i < Math.Round(a_seconds / Frame); i++)
		{
			Engine.Step(Frame);
		}
	}

	//Runs frames until a_done holds, at most a_seconds; false if it never did
	public static bool RunUntil(Func<bool> a_done, float a_seconds)
	{
		for(float t = 0; t < a_seconds && !a_done(); t += Frame)
		{
			Engine.Step(Frame);
		}
		return a_done();
	}

	public static void AssertClose(Vector3 a_expected, Vector3 a_actual)
	{
		Assert.True((a_expected - a_actual).magnitude < 0.001f);
	}
}
