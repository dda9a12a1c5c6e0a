using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the player in an empty folder (a first run) on the menu scene.
public class Play
{
	public Play()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		Directory.CreateDirectory(dir);
		Directory.SetCurrentDirectory(dir);
		Host.Reset(1);
		GameControl.gamestate = GameState.Playing;
		Scenes.Register();
		Host.LoadScene(0);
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
			if (line.StartsWith(gesture + " "))
				Player.Run("draw " + line.Substring(gesture.Length + 1));
		}
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
