using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine with no saved data, and reads what the game logs.</summary>
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		GameManager.Scene = 0;
		GameManager.PLAYER_CASH = 0;
		PlayerPositionManager.currentLevel = 0;
		TimeManager.isTimerPaused = true;
		GameSceneManager.removeAds = 0;
		TruckSwitchManager.SELECTED_TRUCK = 0;
		Advertisement.nextResult = ShowResult.Finished;
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands) Program.Do(command);
	}

	/// <summary>Starts the game and goes straight to the named scene, through its first frame.</summary>
	protected static void Open(string scene)
	{
		Engine.Begin(Scenes.BuildList);
		SceneManager.LoadScene(scene);
		Engine.Step(Program.Frame);
	}

	protected static void Begin(Action build)
	{
		Engine.Begin(("test", build));
		Engine.Step(Program.Frame);
	}

	protected static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>The first object of that name in the loaded scene, active or not.</summary>
	protected static GameObject Get(string name) => SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree).FirstOrDefault(o => o.name == name);

	static IEnumerable<GameObject> Tree(GameObject o) =>
		new[] { o }.Concat(Enumerable.Range(0, o.transform.childCount).SelectMany(i => Tree(o.transform.GetChild(i).gameObject)));

	protected static bool HasLock(string level)
	{
		var button = Get(level).transform;
		return Enumerable.Range(0, button.childCount).Any(i => button.GetChild(i).gameObject.name == "Lock");
	}

	protected static bool Shown(string name) => GameObject.Find(name) != null;
	protected static string TextOf(string name) => Get(name).GetComponent<Text>().text;
	protected int Count(string line) => log.ToString().Split('\n').Count(l => l.Trim() == line);
}
