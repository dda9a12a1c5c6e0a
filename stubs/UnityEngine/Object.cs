// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b))
				return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Host.Clone(original, null, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Host.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !Host.doomed.Contains(obj))
				Host.doomed.Add(obj);
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static T FindObjectOfType<T>() where T : Component
		{
			foreach (GameObject go in Host.objects)
			{
				T found = go.GetComponent<T>();
				if (go.activeInHierarchy && found != null)
					return found;
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null)
				go = ((Component)target).gameObject;
			// Unity ignores this for objects that are not at the root, while this stub marks the
			// whole root instead.
			go.transform.root.gameObject.m_keep = true;
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		internal bool m_active = true;
		internal bool m_template;
		internal bool m_keep;
		internal List<Component> m_components = new List<Component>();

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			transform.gameObject = this;
			m_components.Add(transform);
			Host.objects.Add(this);
			foreach (Type t in components)
			{
				if (!typeof(Transform).IsAssignableFrom(t))
					AddComponent(t);
			}
		}

		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!m_active || m_destroyed)
					return false;
				Transform p = transform.parent;
				return p == null ? !m_template : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			m_active = value;
			if (value)
				Host.AwakeAll();
			else
				Host.routines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			m_components.Add(c);
			Host.components.Add(c);
			Host.AwakeAll();
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			if (m_destroyed)
				throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in m_components)
			{
				if (c is T)
					found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		/// <summary>
		/// Unlike Unity's default options, a missing receiver logs no error here.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in m_components.ToArray())
				Host.Call(c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects)
			{
				if (!go.activeInHierarchy)
					continue;
				string path = go.transform.Path;
				if (go.name == name || path == name || path.EndsWith("/" + name))
					return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Host.objects)
			{
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool m_awoken;
		internal bool m_started;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				// Only OnEnabling runs here; unlike Unity, scripts get no OnEnable or OnDisable.
				if (value && !m_enabled)
					OnEnabling();
				m_enabled = value;
			}
		}

		internal virtual void OnEnabling() { }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal double wakeAt;
		internal int frame;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.Method(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string name)
		{
			// Unlike Unity, a coroutine is started even when the object is inactive; only a
			// destroyed owner throws.
			if (m_destroyed)
				throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
			Coroutine co = new Coroutine();
			co.owner = this;
			co.name = name;
			co.routine = routine;
			Host.routines.Add(co);
			Host.Resume(co);
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			Host.routines.RemoveAll(co => co.owner == this && co.name == methodName);
		}

		public void StopAllCoroutines()
		{
			Host.routines.RemoveAll(co => co.owner == this);
		}

		public void Invoke(string methodName, float time)
		{
			// This is built as a coroutine, so StopAllCoroutines cancels it here, unlike Unity,
			// where only CancelInvoke does.
			StartCoroutine(CallLater(methodName, time));
		}

		IEnumerator CallLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Host.Call(this, methodName, null);
		}
	}

	public class Transform : Component
	{
		Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
				Host.AwakeAll();
			}
		}

		internal void SetParent(Transform value)
		{
			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = value;
			if (value != null)
				value.m_children.Add(this);
		}

		public Vector3 position
		{
			// World position is parent position plus local position, ignoring parent rotation and
			// scale, unlike Unity: a parent at (1,0,0) scaled 2 with local (1,0,0) gives (2,0,0)
			// here, not (3,0,0).
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		internal string Path { get { return m_parent == null ? name : m_parent.Path + "/" + name; } }

		public Vector3 right
		{
			get
			{
				// Only the z angle is used here, unlike Unity, which turns the x axis by the full
				// rotation.
				float a = rotation.eulerAngles.z * Mathf.Deg2Rad;
				return new Vector3((float)Math.Cos(a), (float)Math.Sin(a), 0);
			}
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.m_children)
				{
					if (c.name == part)
					{
						found = c;
						break;
					}
				}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		public void SetAsLastSibling()
		{
			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
				m_parent.m_children.Add(this);
			}
		}

		/// <summary>
		/// This moves in parent space and ignores this transform's rotation, unlike Unity's default
		/// of self space.
		/// </summary>
		public void Translate(Vector3 translation) { localPosition += translation; }
		public void Rotate(Vector3 eulers) { rotation = Quaternion.Euler(rotation.eulerAngles + eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
