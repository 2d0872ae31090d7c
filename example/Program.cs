// The example: does Unity's part for the game under src/. It loads the scenes that Scenes builds, runs
// frames and takes typed commands from standard input, one a line (see README.md).
using System;
using System.Globalization;
using Invector.vCharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// One frame lasts 1/32 s (0.03125), so "wait 1" runs 32 steps.
	/// </summary>
	public const float Frame = 1 / 32f;

	public static void Main()
	{
		Engine.Begin(Scenes.BuildList);
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>Runs one command; every command but wait and look is followed by one frame.</summary>
	public static void Do(string line)
	{
		// Splitting into at most two parts keeps spaces in the name: "press Buy Coins" gives the
		// command press and the name "Buy Coins".
		var words = line.Trim().Split(' ', 2);
		string name = words.Length > 1 ? words[1].Trim() : "";
		// Both are looked up again for every command, since a scene load replaces the objects;
		// outside GamePlay both are null and the ?. calls do nothing.
		var game = UnityEngine.Object.FindObjectOfType<GameManager>();
		var player = UnityEngine.Object.FindObjectOfType<vThirdPersonController>();
		switch (words[0])
		{
			case "press":
				var button = GameObject.Find(name)?.GetComponent<Button>();
				if (button == null) Console.WriteLine("no active button " + name);
				else button.OnPointerClick();
				break;
			case "touch":
				GameObject.Find(name)?.SendMessage("OnTriggerEnter", player?.GetComponent<Collider>());
				break;
			case "goal": game?.levelComplete(); break;
			case "die":
				// Subtracting the current health brings it to zero before the failed level is
				// reported.
				player?.ChangeHealth(-player.currentHealth);
				game?.levelFailed();
				break;
			case "opponent": game?.oppnentWon(); break;
			case "offline": game?.NetworkError(); break;
			case "wait":
				// A name that is not a number makes float.Parse throw out of Do.
				float seconds = float.Parse(name, CultureInfo.InvariantCulture);
				// Steps until the total reaches seconds: "wait 0.1" runs 4 frames (t = 0, 0.03125,
				// 0.0625, 0.09375).
				for (float t = 0; t < seconds && !Engine.HasQuit; t += Frame) Engine.Step(Frame);
				return;
			case "look":
				Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
				foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Look(root.transform, 1);
				return;
			case "": return;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		if (!Engine.HasQuit) Engine.Step(Frame);
	}

	/// <summary>
	/// Prints each active object indented two spaces per level, with its text, its slider value or
	/// its locked state; an inactive object hides its whole subtree.
	/// </summary>
	static void Look(Transform t, int depth)
	{
		if (!t.gameObject.activeSelf) return;
		string line = new string(' ', depth * 2) + t.gameObject.name;
		var text = t.GetComponent<Text>();
		var slider = t.GetComponent<Slider>();
		var button = t.GetComponent<Button>();
		if (text != null) line += " \"" + text.text + "\"";
		if (slider != null) line += " [" + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + "]";
		if (button != null && !button.interactable) line += " (locked)";
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++) Look(t.GetChild(i), depth + 1);
	}
}
