using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the engine's part for the game: builds the scene, runs 60 frames per second of game time
/// and turns typed commands into touches, tilt and keys.
/// </summary>
public class Runner
{
	public const float FrameTime = 1f / 60;
	public readonly ScreenManager Screens;

	public Runner()
	{
		Scene.Build();
		Screens = GameObject.Find("ScreenManager").GetComponent<ScreenManager>();
		Host.Frame(FrameTime);
	}

	public bool Quit { get { return Application.isQuitRequested; } }

	/// <summary>
	/// tap NAME | hold NAME | release NAME | tilt X | drag NAME X | key Escape | wait SECONDS.
	/// Returns an error text, or null when the command ran.
	/// </summary>
	public string Do(string line)
	{
		string[] word = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0 || word[0].StartsWith("#"))
			return null;
		string command = word[0].ToLowerInvariant();
		if (command == "wait" && word.Length == 2)
		{
			Wait(Number(word[1]));
			return null;
		}
		if (command == "tilt" && word.Length == 2)
		{
			Input.acceleration = new Vector3(Number(word[1]), 0, 0);
			Wait(0);
			return null;
		}
		if (command == "key" && word.Length == 2)
		{
			KeyCode key;
			if (!Enum.TryParse(word[1], true, out key))
				return "no key " + word[1];
			Input.PressKey(key);
			Wait(2 * FrameTime);
			return null;
		}
		if (word.Length < 2 || command != "tap" && command != "hold" && command != "release" && command != "drag")
			return "commands: tap NAME, hold NAME, release NAME, tilt X, drag NAME X, key Escape, wait SECONDS";
		GameObject target = Find(word[1]);
		if (target == null)
			return "no " + word[1] + " on this screen";
		if (command != "release")
			target.SendMessage("OnMouseDown");
		if (command == "drag")
		{
			Input.mousePosition = new Vector3(Number(word.Length > 2 ? word[2] : "0") * Screen.width, 0.4f * Screen.height, 0);
			Wait(0);
		}
		if (command != "hold")
			target.SendMessage("OnMouseUp");
		Wait(0);
		return null;
	}

	/// <summary>Runs the frames of that many seconds, at least one.</summary>
	public void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds * 60));
		for (int i = 0; i < frames && !Quit; i++)
			Host.Frame(FrameTime);
	}

	/// <summary>The active object of that name on the open screen.</summary>
	public GameObject Find(string name)
	{
		GameObject screen = Screens.CurrentScreen;
		if (screen == null)
			return null;
		foreach (Transform t in screen.GetComponentsInChildren<Transform>())
			if (t.gameObject.name == name)
				return t.gameObject;
		return null;
	}

	/// <summary>The open screen's texts and buttons, the ride, and what the platform was asked.</summary>
	public string Report()
	{
		StringBuilder text = new StringBuilder();
		GameObject screen = Screens.CurrentScreen;
		text.AppendLine("[" + (screen == null ? "no screen" : Screens.CurrentScreenName) + "]");
		if (screen != null)
		{
			List<string> buttons = new List<string>();
			foreach (Transform t in screen.GetComponentsInChildren<Transform>())
			{
				GUIText label = t.GetComponent<GUIText>();
				if (label != null && t.localScale.x != 0)
					text.AppendLine("  " + t.gameObject.name + ": " + label.text);
				if (t.GetComponent<GUIItem>() != null || t.GetComponent<InputButton>() != null)
					buttons.Add(t.gameObject.name);
			}
			text.AppendLine("  buttons: " + string.Join(" ", buttons));
		}
		if (PlayerData.PLAYER != null && !PlayerData.isGAMEOVER && BikeController.BikeCon_Instance != null)
		{
			text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  ride: {0:F0} m, {1:F0} km/h, x {2:F1}, boost {3} x {4:F2}, level {5}",
				PlayerData.GetPlayerPosition, BikeController.BikeCon_Instance.CurrentSpeed, PlayerData.PLAYER.position.x,
				BoostHandler.BH_Instance.RemainingTankCount, BoostHandler.BH_Instance.BoostDecreaseHandling, PathHandler._levelType));
		}
		foreach (string request in PhonePlatform.TakeRequests())
			text.AppendLine("  platform: " + request);
		return text.ToString();
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	public static void Main()
	{
		PlayerPrefs.UseFile("PlayerPrefs.txt");
		UnityEngine.Random.seed = 1;
		Runner game = new Runner();
		Console.Write(game.Report());
		string line;
		while (!game.Quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			string error = game.Do(line);
			Console.Write(error != null ? "  " + error + Environment.NewLine : game.Report());
		}
		if (game.Quit)
			Console.WriteLine("The game quit.");
	}
}
