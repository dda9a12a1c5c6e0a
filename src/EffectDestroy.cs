/*
 * Destroys this object once the Animator on its first child reaches 95% of its current layer-0
 * state, checking once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectDestroy : MonoBehaviour {

	Animator m_anim;
	// Use this for initialization
	void Start () {
		m_anim = transform.GetChild(0).GetComponent<Animator>();
		StartCoroutine("TimeToDestroy");
	}

	IEnumerator TimeToDestroy()
	{
		AnimatorStateInfo info;
		do{
			yield return null;
			info = m_anim.GetCurrentAnimatorStateInfo(0);
		}while(info.normalizedTime < 0.95f);

		Destroy(gameObject);

	}
		
}
