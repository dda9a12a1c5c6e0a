/*
 * Raises a flame wall when the gesture recognizer reports gesture "2". FireUp slides the wall in
 * with its TweenPosition and starts StartFire, which cycles the child sprites through four frames.
 * Once GameControl reports Burned as false, FireDown reverses the tween. After 1.5 more seconds
 * the coroutine ends and clears OnFire, which allows another start.
 */
using UnityEngine;
using System.Collections;

public class fire : MonoBehaviour
{
	TweenPosition postween;

	public int FrameRate;

	private float PerFrameTime;

	private float timer;

	private Transform m_trans;

	private int currentindex;

	private bool Down;

	private bool OnFire;



	void Start ()
	{
		GameControl.Instance.Distinguish.OnGesturedised += GestureDown;

		m_trans = this.transform;

		postween = m_trans.GetComponent<TweenPosition> ();
	}

	void FireUp ()
	{
		// OnFire blocks a restart while the flame is up.
		if (!OnFire) {
			PerFrameTime = 1f / FrameRate;
			timer = 0;
			Down = false;
			OnFire = true;
			postween.PlayForward ();
			StartCoroutine ("StartFire");
		}
	}

	void FireDown ()
	{
		postween.PlayReverse ();
		Down = true;
	}

	IEnumerator StartFire ()
	{
		currentindex = 0;
		UpdateChildSprite (currentindex);
		while (true) {
			if (timer >= PerFrameTime) {
				timer -= PerFrameTime;
				currentindex++;
				// Frames wrap 0..3, which selects the sprites suffixed 01 to 04.
				if (currentindex == 4) {
					currentindex = 0;
				}
				UpdateChildSprite (currentindex);
			}
			if (Down) {
				yield return new WaitForSeconds (1.5f);
				OnFire = false;
				break;
			}


			timer += Time.deltaTime;
			yield return null;
			if (!Down && !GameControl.Instance.Burned) {
				FireDown ();
			}
		}
	}

	void UpdateChildSprite (int index)
	{
		for (int i = 0; i < m_trans.childCount; i++) {
			m_trans.GetChild (i).GetComponent<UISprite> ().spriteName = "ge_extralife_firewall_0" + (index + 1).ToString ();
		}
	}

	void GestureDown (string name)
	{

		// PadLeft makes "2" and "02" both match; longer names are unchanged.
		if (name.PadLeft (2, '0') == "02") {
			FireUp ();
		}
	}

}
