using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start joins it: scenes built by Host, buttons pressed by its commands. The
/// static state that the scenes share is reset first, and what the game prints is kept in log.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter ();

	protected GameTest () {
		PlayerPrefs.values.Clear ();
		MoPubAds.asked.Clear ();
		GameConstants.sound = 1;
		GameConstants.levelNumber = 1;
		GameConstants.selectedCart = 0;
		Time.timeScale = 1f;
		Input.horizontal = 0f;
		Engine.quit = false;
		Console.SetOut (log);
	}

	protected static void Open (string scene) => Host.Start (scene);

	protected static void Run (params string[] commands) {
		foreach (string command in commands) Host.Command (command);
	}

	protected static string Scene => Host.buildOrder[Application.loadedLevel];

	// Any object of the scene, on or off.
	protected static GameObject Find (string name) => Engine.objects.Find (o => o.name == name);

	protected static bool On (string name) => Find (name).activeInHierarchy;

	protected static string Sprite (string name) => Find (name).GetComponent<Image> ().sprite?.name;

	protected static string Clip (string name) => Find (name).GetComponent<Animation> ().clip.name;
}
