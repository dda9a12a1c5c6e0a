/*
 * Balloon carrier that follows its path for 20 seconds through iTween, popping a balloon each time
 * a drawn gesture matches the current balloon sprite's name. It is destroyed after five pops or
 * when it reaches the end of the path.
 */
using UnityEngine;
using System.Collections;

public class PotionControl : MonoBehaviour {

	// Use this for initialization
	public int life;
	public Vector3[] paths;
	int[] BallIndex;
	int currentindex;
	public GameObject balloon;
	Animator balloonanim;
	SpriteRenderer renderer;
	int length;
	public void InitValue(int dir)
	{

		// dir 1 reverses paths in place by swapping its ends; with five points, 0 swaps with 4, 1
		// swaps with 3, and 2 stays put.
		if (dir == 1)
		{
			for (int i = 0; i < paths.Length / 2; i++)
			{
				Vector3 temp = paths [i];
				paths [i] = paths [paths.Length - 1 - i];
				paths [paths.Length - 1 - i] = temp;
			}
		}
		balloonanim = balloon.GetComponent<Animator> ();
		length = GameControl.Instance.BalloonSprites.Length;
		life = 5;
		BallIndex = new int[life];
		// Indices start at 3, and BallIndex records each index used, stored at slot 5 - life.
		currentindex = Random.Range (3, length);
		BallIndex [5 - life] = currentindex;
		renderer = balloon.GetComponent<SpriteRenderer> ();
		Debug.Log (currentindex);
		renderer.sprite = GameControl.Instance.BalloonSprites [currentindex];

		Hashtable ht = new Hashtable ();
		ht.Add ("path", paths);
		ht.Add ("time", 20f);
		ht.Add ("movetopath", true);
		ht.Add ("easeType", iTween.EaseType.linear);
		// iTween calls MoveEnd on this object once the path is complete.
		ht.Add ("oncomplete","MoveEnd");
		ht.Add ("oncompletetarget",gameObject);
		iTween.MoveTo (gameObject, ht);
		GameControl.Instance.Distinguish.OnGesturedised += OnGestureDown;



	}


	void OnGestureDown(string gesturename)
	{
		if(gesturename == renderer.sprite.name)
		{
			life--;
			StartCoroutine("PopAndCreate");
		}
	}

	IEnumerator PopAndCreate()
	{
		// Unsubscribing during the pop stops further gestures from counting until the new balloon
		// is showing.
		GameControl.Instance.Distinguish.OnGesturedised -= OnGestureDown;

		balloonanim.Play (Animator.StringToHash ("BallPop"));

		renderer.color = GameControl.Instance.BalloonColors [currentindex];

		balloonanim.enabled = true;
		AnimatorStateInfo info;
		do
		{
			yield return null;
			info = balloonanim.GetCurrentAnimatorStateInfo(0);
			
		} while(info.normalizedTime<0.475f);

		balloonanim.enabled = false;

		if (life == 0)
		{
			Destroy (gameObject);
		} 
		else
		{

			balloonanim.Play (Animator.StringToHash ("BallPopReCreate"));

			currentindex = Random.Range (3, length);
			// Repeat checks the 5 - life slots already filled, so the last pick, at life 1, needs
			// a fifth unused index. BalloonSprites must hold at least eight sprites for this loop
			// to end.
			while (Repeat (currentindex))
			{
				currentindex = Random.Range (3, length);
			}
			BallIndex [5 - life] = currentindex;
			renderer.color = GameControl.Instance.BalloonColors [currentindex];
			balloonanim.enabled = true;
			AnimatorStateInfo info1;
			do
			{
				yield return null;
				info1 = balloonanim.GetCurrentAnimatorStateInfo(0);

			} while(info1.normalizedTime<0.475f);

			balloonanim.enabled = false;

		
			renderer.sprite=GameControl.Instance.BalloonSprites[currentindex];
			renderer.color = Color.white;
			GameControl.Instance.Distinguish.OnGesturedised += OnGestureDown;
		}
	}
	bool Repeat(int index)
	{
		for (int i = 0; i < 5 - life;i++)
		{
			if(index == BallIndex[i])
			{
				return true;
			}
		}
		return false;
	}
	void MoveEnd()
	{
		GameControl.Instance.Distinguish.OnGesturedised -= OnGestureDown;
		Destroy(gameObject);
	}
}
