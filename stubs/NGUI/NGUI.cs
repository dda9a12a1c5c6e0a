// Stand-in for the NGUI plug-in: widgets, sprites and atlases as plain data, buttons, popup list, localization
// and the position tween; own plain code, no drawing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps sprite lists, widget colors and button and popup state as plain fields. Setting a popup's
/// value to a new item stores it, records that popup in current and runs its onChange delegates.
/// The tween moves the local position each frame by unscaled time over duration, and stops itself
/// once its factor reaches 0 or 1.
/// </summary>
public class BetterList<T>
{
	List<T> m_items = new List<T>();
	public int size { get { return m_items.Count; } }
	public T this[int i] { get { return m_items[i]; } }
	public void Add(T item) { m_items.Add(item); }
}

public class UISpriteData
{
	public string name;
	public int width, height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> names = new BetterList<string>();
		foreach (UISpriteData s in spriteList)
			names.Add(s.name);
		return names;
	}

	public UISpriteData GetSprite(string name)
	{
		foreach (UISpriteData s in spriteList)
		{
			if (s.name == name)
				return s;
		}
		return null;
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally }

	public Flip flip;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

public class EventDelegate
{
	public delegate void Callback();

	Callback m_callback;
	MonoBehaviour m_target;
	string m_method;

	public EventDelegate(Callback call) { m_callback = call; }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		m_target = target;
		m_method = methodName;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
		{
			if (d.m_callback != null)
				d.m_callback();
			else
				Host.Call(d.m_target, d.m_method, null);
		}
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string hoverSprite;
	public string pressedSprite;
	[SerializeField] string mNormalSprite;

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null)
				sprite.spriteName = value;
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value)
				return;
			mSelectedItem = value;
			current = this;
			EventDelegate.Execute(onChange);
		}
	}
}

public static class Localization
{
	static string[] s_languages;

	public static string[] knownLanguages
	{
		get
		{
			if (s_languages == null)
			{
				TextAsset asset = Resources.Load<TextAsset>("Localization");
				if (asset != null)
				{
					string[] header = asset.text.Split('\n')[0].Trim().Split(',');
					s_languages = new string[header.Length - 1];
					System.Array.Copy(header, 1, s_languages, 0, s_languages.Length);
				}
			}
			return s_languages;
		}
	}

	public static string language
	{
		get { return PlayerPrefs.GetString("Language") == "" && knownLanguages != null ? knownLanguages[0] : PlayerPrefs.GetString("Language"); }
		set { PlayerPrefs.SetString("Language", value); }
	}
}

public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1;
	float m_factor;
	float m_direction = 1;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }

	void Play(float direction)
	{
		m_direction = direction;
		enabled = true;
	}

	void Update()
	{
		m_factor = Mathf.Clamp01(m_factor + m_direction * Time.unscaledDeltaTime / duration);
		transform.localPosition = Vector3.Lerp(from, to, m_factor);
		if (m_factor == 0 || m_factor == 1)
			enabled = false;
	}
}
