// Stand-in for the iTween plug-in: MoveTo along a path in a set time, then the oncomplete message; own plain code.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Vector3[] m_path;
	float m_time;
	float m_elapsed;
	string m_oncomplete;
	GameObject m_target;

	/// <summary>
	/// Reads only path, time, oncomplete and oncompletetarget, and moves at constant speed along
	/// straight segments; iTween itself eases along a curved path.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_path = (Vector3[])args["path"];
		tween.m_time = (float)args["time"];
		tween.m_oncomplete = (string)args["oncomplete"];
		tween.m_target = (GameObject)args["oncompletetarget"];
	}

	void Update()
	{
		m_elapsed += Time.deltaTime;
		float length = 0;
		for (int i = 1; i < m_path.Length; i++)
			length += Vector3.Distance(m_path[i - 1], m_path[i]);
		float left = length * Mathf.Clamp01(m_elapsed / m_time);
		for (int i = 1; i < m_path.Length; i++)
		{
			float d = Vector3.Distance(m_path[i - 1], m_path[i]);
			if (left <= d || i == m_path.Length - 1)
			{
				transform.position = Vector3.Lerp(m_path[i - 1], m_path[i], d == 0 ? 1 : left / d);
				break;
			}
			left -= d;
		}
		if (m_elapsed >= m_time)
		{
			Destroy(this);
			if (m_target != null)
				m_target.SendMessage(m_oncomplete);
		}
	}
}
