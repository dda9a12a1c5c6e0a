// Stand-in for the Unity player loop (UnityEngine): scenes, frames, lifecycle, coroutines, pointer input.
// Host is the stand-in's own small API for the program that plays the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Object> doomed = new List<Object>();
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int levelToLoad = -1;
		static bool loading;
		public static bool quit;

		public static List<GameObject> Objects { get { return objects; } }

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_template = true;
			return go;
		}

		public static void Reset(int seed)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.m_template)
					Kill(go);
			}
			objects.Clear();
			components.Clear();
			routines.Clear();
			doomed.Clear();
			levelToLoad = -1;
			quit = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Random.InitState(seed);
		}

		public static void LoadScene(int index)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.m_keep && !go.m_template)
					Kill(go);
			}
			loading = true;
			scenes[index]();
			loading = false;
			AwakeAll();
		}

		internal static void AwakeAll()
		{
			if (loading)
				return;
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject go = objects[i];
				foreach (Component c in go.m_components.ToArray())
				{
					if (!c.m_awoken && go.activeInHierarchy)
					{
						c.m_awoken = true;
						Call(c, "Awake", null);
					}
				}
			}
		}

		static bool Runs(Component c)
		{
			Behaviour b = c as Behaviour;
			return c.m_awoken && !c.m_destroyed && c.gameObject.activeInHierarchy && (b == null || b.enabled);
		}

		/// <summary>
		/// Unlike Unity, each Step runs FixedUpdate exactly once per frame and never calls
		/// LateUpdate.
		/// </summary>
		public static void Step()
		{
			Time.Advance();
			List<Component> list = new List<Component>(components);
			StartAll();
			foreach (Component c in list)
			{
				if (Runs(c))
					Call(c, "FixedUpdate", null);
			}
			foreach (Component c in list)
			{
				if (Runs(c))
					Call(c, "Update", null);
			}
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.frame != Time.frameCount && Time.s_time + 1e-6 >= co.wakeAt && routines.Contains(co))
					Resume(co);
			}
			EndOfFrame();
		}

		static void StartAll()
		{
			foreach (Component c in components.ToArray())
			{
				if (!c.m_started && Runs(c))
				{
					c.m_started = true;
					Call(c, "Start", null);
				}
			}
		}

		static bool Visible(Transform t)
		{
			float alpha = 1;
			for (; t != null; t = t.parent)
			{
				UIWidget widget = t.GetComponent<UIWidget>();
				UIPanel panel = t.GetComponent<UIPanel>();
				alpha *= (widget == null ? 1 : widget.alpha) * (panel == null ? 1 : panel.alpha);
			}
			return alpha > 0;
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60) && !quit; i++)
				Step();
		}

		/// <summary>
		/// Destroyed objects and components get no OnDestroy or OnDisable here, unlike Unity.
		/// </summary>
		static void EndOfFrame()
		{
			foreach (Object o in doomed.ToArray())
			{
				GameObject go = o as GameObject;
				if (go != null)
				{
					Kill(go);
				}
				else if (o is Component && !o.m_destroyed)
				{
					Component c = (Component)o;
					c.m_destroyed = true;
					c.gameObject.m_components.Remove(c);
					components.Remove(c);
				}
			}
			doomed.Clear();
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				LoadScene(level);
			}
			routines.RemoveAll(co => co.owner.m_destroyed);
		}

		static void Kill(GameObject go)
		{
			if (go.m_destroyed)
				return;
			foreach (Transform child in go.transform.m_children.ToArray())
				Kill(child.gameObject);
			go.m_destroyed = true;
			go.transform.SetParent(null);
			foreach (Component c in go.m_components)
			{
				c.m_destroyed = true;
				components.Remove(c);
			}
			objects.Remove(go);
		}

		internal static void Resume(Coroutine co)
		{
			co.frame = Time.frameCount;
			bool more = false;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
			}
			if (!more)
			{
				routines.Remove(co);
				return;
			}
			// Only WaitForSeconds delays the routine here; any other yielded value, such as a
			// nested Coroutine or WaitForEndOfFrame, resumes it on the next Step, unlike Unity,
			// which waits for those.
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.wakeAt = wait == null ? 0 : Time.s_time + wait.seconds;
		}

		internal static MethodInfo Method(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == args)
						found = m;
				}
			}
			methods[key] = found;
			return found;
		}

		internal static void Call(Component c, string name, object arg)
		{
			MethodInfo m = arg == null ? null : Method(c.GetType(), name, 1);
			object[] args = new object[] { arg };
			if (m == null || !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
			{
				m = Method(c.GetType(), name, 0);
				args = null;
			}
			if (m == null)
				return;
			try
			{
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static void Report(Exception e)
		{
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + at);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject src = original as GameObject;
			if (src == null)
				src = ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = loading;
			loading = true;
			GameObject copy = CopyTree(src, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			copy.name = src.name + "(Clone)";
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			loading = was;
			AwakeAll();
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.m_active = src.m_active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.SetParent(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			foreach (Component c in src.m_components)
			{
				if (!(c is Transform))
					map[c] = go.AddComponent(c.GetType());
			}
			foreach (Transform child in src.transform.m_children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour)
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unlike Unity's Instantiate, this copies public fields marked NonSerialized
					// and fields of any type, and a plain class instance is shared by original and
					// copy rather than duplicated, as Unity does for Serializable classes.
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped))
				return mapped;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			return value;
		}

		public static void Press(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.s_held = true;
			Input.s_down = Time.frameCount + 1;
			Step();
		}

		public static void Move(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Step();
		}

		public static void Release()
		{
			Input.s_held = false;
			Input.s_up = Time.frameCount + 1;
			Step();
		}

		public static bool Tap(GameObject go, string item)
		{
			bool handled = false;
			StartAll();
			try
			{
				foreach (Component c in go.m_components.ToArray())
				{
					if (c is IPointerClickHandler)
					{
						((IPointerClickHandler)c).OnPointerClick(new PointerEventData());
						handled = true;
					}
				}
				UIButton button = go.GetComponent<UIButton>();
				if (button != null && button.enabled && Visible(go.transform))
				{
					EventDelegate.Execute(button.onClick);
					handled = true;
				}
				UIPopupList popup = go.GetComponent<UIPopupList>();
				if (popup != null && popup.items.Contains(item) && Visible(go.transform))
				{
					popup.value = item;
					handled = true;
				}
			}
			catch (Exception e)
			{
				Report(e);
			}
			return handled;
		}
	}
}
