/*
 * On mouse up, picks a random side, faces the body sprite that way and slides the wizard
 * horizontally by XCastoffset toward a target clamped to MinX..MaxX. Mouse down stops the slide.
 */
using UnityEngine;
using System.Collections;

public class WizardMoveControl : MonoBehaviour
{
	public float MaxX;
	public float MinX;

	public float XCastoffset;

	private float TargetX;

	public float CastMoveSpeed;

	private Vector3 MoveDir;

	private Transform m_trans;
	private UISprite BodySprite;

	void Start ()
	{
		m_trans = this.transform;
		BodySprite = m_trans.Find ("Body").GetComponent<UISprite> ();
		GameControl.Instance.MouseUp += CastMove;
		GameControl.Instance.MouseDown += Idle;
	}

	void Idle ()
	{
		StopCoroutine ("StartMove");
	}

	void CastMove ()
	{
		int i = Random.Range (0, 2);
		if (i == 0) {
			BodySprite.flip = UIBasicSprite.Flip.Nothing;
			MoveDir = Vector3.right;
			if (XCastoffset < 0) {
				// XCastoffset is stored with the sign of the chosen direction, and its magnitude
				// is kept.
				XCastoffset = -XCastoffset;
			}
		} else {
			BodySprite.flip = UIBasicSprite.Flip.Horizontally;
			MoveDir = Vector3.left;
			if (XCastoffset > 0) {
				XCastoffset = -XCastoffset;
			}
		}
		// For example, x 0 with offset 50 and MaxX 30 gives a target of 30.
		TargetX = m_trans.localPosition.x + XCastoffset;
		if (TargetX > MaxX) {
			TargetX = MaxX;
		} else if (TargetX < MinX) {
			TargetX = MinX;
		}

		if (Mathf.Abs (m_trans.localPosition.x - TargetX) > 1) {
			StartCoroutine ("StartMove");
		}

	}

	IEnumerator StartMove ()
	{
		do {
			m_trans.localPosition += MoveDir * CastMoveSpeed * Time.deltaTime;
			yield return null;
		} while ((TargetX - m_trans.localPosition.x) * MoveDir.x > 2);

		m_trans.localPosition = new Vector3 (TargetX, m_trans.localPosition.y, 0);
	}
}
