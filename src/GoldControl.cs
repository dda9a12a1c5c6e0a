/*
 * Coin effect that launches with a random velocity when it starts and destroys itself two seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class GoldControl : MonoBehaviour {

	private Animator m_anim;
    public float VelocityX;
    public float VelocityY;
	private Transform m_trans;
	private Rigidbody2D m_rigid;

	private float Xrate;
	private float Yrate;
	private float num;
	// Use this for initialization
	void Awake () {
		m_anim = GetComponent<Animator>();
		m_trans = transform;
		m_rigid = GetComponent<Rigidbody2D> ();
	}

	void Start()
	{
		Invoke ("StartDestroy", 2);

		Xrate = Random.Range (-1f, 1f);
		Yrate = Random.Range (0f, 1f);
		
		
        // Horizontal speed is a random fraction of VelocityX in either direction, and vertical
        // speed is between 0 and 2, so coins spread sideways and rise.
        m_rigid.velocity = new Vector2(Xrate * VelocityX , 2 * Yrate);
        
		
	}
	
	void Move()
	{
	}
	void FixedUpdate () 
	{
	}
    void StartDestroy()
    {
        Destroy(gameObject);
    }
    IEnumerator _Destroy()
    {
        AnimatorStateInfo info;
        do
        {
            yield return null;
            info = m_anim.GetCurrentAnimatorStateInfo(0);
        } while (info.normalizedTime < 0.95f);

        Destroy(gameObject);
    }
 }
