// Stand-in for the Unity engine (UnityEngine): PlayerPrefs in a plain text file, Resources folder, Application,
// and the Android Java bridge, whose activity has no ad network and no billing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> s_prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (s_prefs == null)
				{
					s_prefs = new Dictionary<string, string>();
					if (File.Exists(FileName))
					{
						foreach (string line in File.ReadAllLines(FileName))
						{
							int eq = line.IndexOf('=');
							if (eq > 0)
								s_prefs[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
					}
				}
				return s_prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static int GetInt(string key)
		{
			string value;
			int i;
			return Prefs.TryGetValue(key, out value) && int.TryParse(value, out i) ? i : 0;
		}

		public static string GetString(string key)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : "";
		}

		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(); }
		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Prefs)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FileName, lines);
		}

		internal static void Reset() { s_prefs = null; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load<Object>(path); }

		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.GetDirectoryName(path);
			foreach (T asset in LoadAll<T>(folder))
			{
				if (asset.name == Path.GetFileName(path))
					return asset;
			}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(dir))
				return found.ToArray();
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				Object asset;
				if (!s_loaded.TryGetValue(file, out asset))
				{
					asset = Read(file);
					s_loaded[file] = asset;
				}
				if (asset is T)
					found.Add((T)asset);
			}
			return found.ToArray();
		}

		static Object Read(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			string ext = Path.GetExtension(file);
			if (ext == ".png")
			{
				byte[] png = File.ReadAllBytes(file);
				int w = (png[18] << 8) | png[19], h = (png[22] << 8) | png[23];
				return new Sprite(name, w / 100f, h / 100f);
			}
			if (ext == ".txt" || ext == ".csv")
			{
				TextAsset text = new TextAsset();
				text.name = name;
				text.text = File.ReadAllText(file);
				return text;
			}
			if (ext == ".prefab")
			{
				GameObject go = Host.Prefab(name);
				foreach (string line in File.ReadAllLines(file))
				{
					Type type = Type.GetType(line.Trim());
					foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					{
						if (type == null)
							type = a.GetType(line.Trim());
					}
					if (type != null)
						go.AddComponent(type);
				}
				return go;
			}
			return null;
		}
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Host.levelToLoad = index; }

		public static void Quit()
		{
			PlayerPrefs.Save();
			Host.quit = true;
		}
	}

	public class AndroidJavaObject
	{
		protected string m_className;

		public AndroidJavaObject(string className) { m_className = className; }

		/// <summary>
		/// Unlike Unity, no Java method is called: the call is logged, and only ShowAds with
		/// certain arguments and Payment get an answer, by messages to an AndroidManager object.
		/// </summary>
		public void Call(string methodName, params object[] args)
		{
			Debug.Log("[" + m_className + "] " + methodName + "(" + string.Join(", ", args) + ")");
			GameObject manager = GameObject.Find("AndroidManager");
			if (manager == null)
				return;
			if (methodName == "ShowAds" && (args[1].ToString() == "8" || args[1].ToString() == "7"))
				manager.SendMessage(args[0].ToString(), "false");
			else if (methodName == "Payment")
				manager.SendMessage("PaymentFail", "no billing");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			// This returns a new wrapper whatever T is, instead of reading the Java static field
			// as Unity does.
			return (T)(object)new AndroidJavaObject(m_className + "." + fieldName);
		}
	}
}
