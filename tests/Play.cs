/*
 * Base class of every test class. Its constructor gives each test a fresh working folder, captures
 * console output and loads the menu scene. Its static helpers then drive the player through text
 * commands, step frames and look objects up by name. The state lives in static fields and the
 * host, so tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the player in an empty folder (a first run) on the menu scene; stdout is kept in Log.
public class Play
{
	/// <summary>
	/// Replaced for each test; Log returns everything written to the console since then.
	/// </summary>
	static StringWriter s_log;

	public Play()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		Directory.CreateDirectory(dir);
		Directory.SetCurrentDirectory(dir);
		s_log = new StringWriter();
		Console.SetOut(s_log);
		Restart();
	}

	public static string Log { get { return s_log.ToString(); } }

	public static void Restart()
	{
		Host.Reset(1);
		// Static fields outlive a reload, so the state is reset before the first scene loads.
		GameControl.gamestate = GameState.Playing;
		Scenes.Register();
		Host.LoadScene(0);
	}

	// Sets PlayerPrefs ("key=value") as a saved game would hold them, then taps Play and runs the first frame.
	public static void StartGame(params string[] prefs)
	{
		// Each "key=value" is split at '=': "FailTimes=2" stores "2" under FailTimes, and any text
		// after a second '=' is dropped.
		foreach (string p in prefs)
			PlayerPrefs.SetString(p.Split('=')[0], p.Split('=')[1]);
		Do("click PlayBtn", "wait 0.02");
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Player.Run(c);
	}

	public static void Draw(string gesture)
	{
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Gestures.txt")))
		{
			// The trailing space keeps a name from matching a longer one ("0" does not pick a line
			// starting "01 "), and every matching line is drawn as a separate stroke.
			if (line.StartsWith(gesture + " "))
				Player.Run("draw " + line.Substring(gesture.Length + 1));
		}
	}

	public static GameObject WaitFor(string name, float seconds)
	{
		// Steps at most seconds × 60 frames, for example 1500 for 25 s, and returns null if the
		// object never appears.
		for (int i = 0; i < seconds * 60 && GameObject.Find(name) == null; i++)
			Host.Step();
		return GameObject.Find(name);
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Text(string name)
	{
		return Get<UnityEngine.UI.Text>(name).text;
	}

	public static List<string> Balloons(GameObject enemy)
	{
		List<string> names = new List<string>();
		Transform list = GameObject.Find("BalloonList").transform;
		for (int i = 0; i < list.childCount; i++)
		{
			// A balloon belongs to the enemy its DistanceJoint2D is connected to; a null enemy
			// lists every balloon.
			Rigidbody2D body = list.GetChild(i).GetComponent<DistanceJoint2D>().connectedBody;
			if (enemy == null || body.gameObject == enemy)
				names.Add(list.GetChild(i).GetComponent<SpriteRenderer>().sprite.name);
		}
		return names;
	}

	public static int Count(string name)
	{
		int n = 0;
		foreach (GameObject go in Host.Objects)
		{
			// Inactive objects are not counted.
			if (go.name == name && go.activeInHierarchy)
				n++;
		}
		return n;
	}
}
