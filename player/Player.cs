// The start: plays the Unity player's part. Loads the menu scene, then reads commands from stdin
// (click, draw, wait, show, quit) and prints what the scripts log.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player plays the Unity player's part: it builds scenes, turns each stdin command into Host calls
/// and prints the scene state.
/// </summary>
public static class Player
{
	/// <summary>
	/// Scenes are registered before scene 0 is loaded. The loop checks Host.quit before reading, so
	/// no line is read after a quit, and Application.Quit runs here only when input ends without
	/// one.
	/// </summary>
	public static void Main()
	{
		Scenes.Register();
		Host.LoadScene(0);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
			Run(line);
		if (!Host.quit)
			Application.Quit();
	}

	public static void Run(string line)
	{
		// Splitting on runs of spaces makes extra spacing harmless; a blank line or one starting
		// with # does nothing, so command files can hold comments.
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		if (words[0] == "click" && words.Length > 1)
		{
			// GameObject.Find takes a name or a slash path and finds only active objects; the
			// optional third word goes to Host.Tap as the item.
			GameObject go = GameObject.Find(words[1]);
			if (go == null)
				Console.WriteLine("no active object " + words[1]);
			else if (!Host.Tap(go, words.Length > 2 ? words[2] : null))
				Console.WriteLine(words[1] + " takes no tap");
			Host.Step();
		}
		else if (words[0] == "draw" && words.Length > 1)
		{
			// The first point presses, each later point moves, then the stroke is released: draw
			// 0,0 10,5 presses at (0,0), moves to (10,5) and releases.
			for (int i = 1; i < words.Length; i++)
			{
				string[] xy = words[i].Split(',');
				float x = float.Parse(xy[0], CultureInfo.InvariantCulture), y = float.Parse(xy[1], CultureInfo.InvariantCulture);
				if (i == 1)
					Host.Press(x, y);
				else
					Host.Move(x, y);
			}
			Host.Release();
		}
		else if (words[0] == "wait" && words.Length > 1)
			Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "show" && words.Length > 1 && GameObject.Find(words[1]) == null)
			Console.WriteLine("no active object " + words[1]);
		else if (words[0] == "show")
			Show(words.Length > 1 ? GameObject.Find(words[1]) : null);
		else if (words[0] == "quit")
			Application.Quit();
		else
			Console.WriteLine("commands: click NAME|PATH [ITEM], draw X,Y X,Y ..., wait SECONDS, show [NAME|PATH], quit");
	}

	static void Show(GameObject top)
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "time {0:F2} timeScale {1}", Time.time, Time.timeScale));
		foreach (GameObject go in Host.Objects.ToArray())
		{
			// With no target each root prints its tree; with one, only that tree prints, prefixed
			// by its parents' path, so show Open_Panel prints lines starting Canvas/Open_Panel.
			if (top == null ? go.transform.parent == null : go == top)
				Print(go.transform, go.transform.parent == null ? "" : Path(go.transform.parent) + "/");
		}
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	static void Print(Transform t, string prefix)
	{
		// Returning here also skips every child, so an inactive object hides its whole subtree.
		if (!t.gameObject.activeInHierarchy)
			return;
		Vector3 p = t.position;
		string s = string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2:F2}, {3:F2})", prefix, t.name, p.x, p.y);
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			if (c is Text)
				s += " text=\"" + ((Text)c).text.Replace("\n", "\\n") + "\"";
			if (c is Image && ((Image)c).sprite != null)
				s += " sprite=" + ((Image)c).sprite.name;
			// Text and Image are Graphics too, so an Image line carries its sprite and then its
			// tint.
			if (c is Graphic)
				s += Tint(((Graphic)c).color);
			if (c is SpriteRenderer && ((SpriteRenderer)c).sprite != null)
				s += " sprite=" + ((SpriteRenderer)c).sprite.name;
			if (c is SpriteRenderer)
				s += Tint(((SpriteRenderer)c).color);
			if (c is UISprite)
				s += " sprite=" + ((UISprite)c).spriteName;
			if (c is UIWidget)
				s += Tint(((UIWidget)c).color);
			if (c is UIPanel)
				s += " alpha=" + ((UIPanel)c).alpha.ToString(CultureInfo.InvariantCulture);
			if (c is AudioSource)
				s += " volume=" + ((AudioSource)c).volume.ToString(CultureInfo.InvariantCulture);
			if (c is UIPopupList)
				s += " value=" + ((UIPopupList)c).value + " items=" + string.Join("|", ((UIPopupList)c).items);
		}
		Console.WriteLine(s);
		for (int i = 0; i < t.childCount; i++)
			Print(t.GetChild(i), prefix + t.name + "/");
	}

	/// <summary>
	/// Opaque white adds nothing, white at alpha 0.5 adds alpha=0.50, and any other color adds
	/// Color's own text form.
	/// </summary>
	static string Tint(Color c)
	{
		if (c.r == 1 && c.g == 1 && c.b == 1)
			return c.a == 1 ? "" : " alpha=" + c.a.ToString("F2", CultureInfo.InvariantCulture);
		return " color=" + c;
	}
}
