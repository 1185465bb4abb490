// Test helper: starts the game through the host's scenes with a fresh PlayerPrefs file.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static void Start(string scene)
	{
		// Each Start gets its own temp prefs file, so saved settings never carry between tests.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "tailgate-tests-" + System.Guid.NewGuid() + ".txt");
		Scenes.Start(scene);
		// These are static and outlive scene loads, so a previous test's turn is reset here.
		GameState.isComputerOnOffense = false;
		GameState.currentTurn = 0;
		Host.Wait(0.1f);
	}

	public static string Scene { get { return Application.loadedLevelName; } }

	public static bool Shows(string text) { return GUI.lastFrame.Any(c => c.text == text); }

	public static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }

	// Runs frames until the scene is loaded, for at most the seconds given.
	public static void WaitFor(string scene, float seconds = 10)
	{
		// Runs at most seconds / FrameTime frames, then fails if the scene has not loaded.
		for (float t = 0; t < seconds && Scene != scene; t += Engine.FrameTime) Engine.Frame();
		Assert.Equal(scene, Scene);
	}
}
