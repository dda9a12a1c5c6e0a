/*
 * Plays a run of sprites from the attached UISprite's atlas as a frame animation after Delaytime,
 * either once (Continuity) or in an endless loop. Awake caches the sprite, atlas, name list and
 * transform. Start derives the frame count and per-frame wait, then starts StartAnim by name so
 * that EndAnim can stop it by the same name. Each frame can also resize the sprite, rotate it and
 * move it, using per-frame arrays indexed by currentframe.
 */
using UnityEngine;
using System.Collections;

public class StartLogAnim : MonoBehaviour
{
	private UIAtlas startatlas;


	public AnimType type;

	public float Delaytime;

	public int FrameRate;

	float timeperframe;

	public int startindex;

	public int endindex;

	private int FrameNum;

	int currentframe;

	UISprite m_sprite;

	BetterList<string> spritenames;

	public bool NeedRotate;

	public bool NeedSnap;

	public bool NeedTranslate;

	public Dir targettdir;

	public Dir[] currentdir;

	Transform m_trans;

	public Vector3[] TranPos;

	void Awake ()
	{
		m_sprite = GetComponent<UISprite> ();
		startatlas = m_sprite.atlas;
		spritenames = startatlas.GetListOfSprites ();
		m_trans = transform;
	}
	// Use this for initialization
	void Start ()
	{
		currentframe = 0;
		// FrameNum is the span between the indices, e.g. startindex 3 and endindex 8 give 5.
		FrameNum = endindex - startindex;
		timeperframe = 1f / FrameRate;
		StartCoroutine ("StartAnim");
	}

	IEnumerator StartAnim ()
	{
		yield return new WaitForSeconds (Delaytime);
		// Continuity increments before drawing, so it shows sprites 4 to 8 in the example above
		// and then ends; currentdir and TranPos need FrameNum+1 entries here.
		if (type == AnimType.Continuity) {
			do {
				yield return new WaitForSeconds (timeperframe);
				currentframe++;
				m_sprite.spriteName = spritenames [currentframe + startindex];
				if (NeedSnap) {
					UISpriteData sprite = startatlas.GetSprite (m_sprite.spriteName);
					m_sprite.width = sprite.width;
					m_sprite.height = sprite.height;
				}
				if (NeedRotate) {
					// The z angle in degrees is the integer difference of the two enum values.
					m_trans.rotation = Quaternion.Euler (Vector3.forward * ((int)currentdir [currentframe] - (int)targettdir));
				}
				if (NeedTranslate) {
					m_trans.localPosition = TranPos [currentframe];
				}
			} while (currentframe < FrameNum);
		} else {
			while (true) {
				yield return new WaitForSeconds (timeperframe);
				currentframe++;
				// Looping wraps at FrameNum, so the example above shows 4, 5, 6, 7, 3, 4 and so
				// on.
				if (currentframe == FrameNum) {
					currentframe = 0;
				}
				m_sprite.spriteName = spritenames [currentframe + startindex];
				if (NeedSnap) {
					UISpriteData sprite = startatlas.GetSprite (m_sprite.spriteName);
					m_sprite.width = sprite.width;
					m_sprite.height = sprite.height;
				}
				if (NeedRotate) {
					m_trans.rotation = Quaternion.Euler (Vector3.forward * ((int)currentdir [currentframe] - (int)targettdir));
				}
				if (NeedTranslate) {
					m_trans.localPosition = TranPos [currentframe];
				}
			}
		}
	}

	void EndAnim ()
	{
		StopCoroutine ("StartAnim");
	}
}
