/*
 * Chest enemy that drifts sideways while listening to the gesture recogniser, and breaks when a
 * drawn gesture matches its icon name. Breaking spawns one particle per chest body sprite and
 * eight coins, adds 1 to score and 20 coins, and removes the chest after 0.64 seconds. A 01
 * gesture first plays a thunder animation, then breaks the chest half a second later.
 */
using UnityEngine;
using System.Collections;

public class ItemChestControl : MonoBehaviour {

	private Transform m_trans;
	private Animator m_anim;
	Vector3 Dir;
	public float MoveSpeed;
	int Life;
	public GameObject Item_Icon;

	System.Collections.Generic.List<int> IconIndexs;
	int CurrentIndex;

	public GameObject Particles;
	public GameObject MoneyPrefab;
	bool Dead;
	void Awake()
	{
		m_trans = transform;
		m_anim = GetComponent<Animator> ();
	}
	void Start()
	{
		GameControl.Instance.Distinguish.OnGesturedised += GestureDown;
	}
	/// <summary>
	/// Must be called after creation: dir 0 moves the chest right and any other value left, and a
	/// random icon is picked from GameControl.Icons.
	/// </summary>
	public void InitValues(int dir)
	{
		IconIndexs = new System.Collections.Generic.List<int>();

		Life = 1;
		if (dir == 0)
		{
			Dir = Vector3.right;
		}
		else
		{
			Dir = Vector3.left;
		}
		CurrentIndex = Random.Range (0,GameControl.Instance.Icons.Length);
		Item_Icon.GetComponent<SpriteRenderer> ().sprite = GameControl.Instance.Icons [CurrentIndex];
		IconIndexs.Add (CurrentIndex);
	}

	// Update is called once per frame
	void FixedUpdate () 
	{
		
		if(!Dead)
		{
			m_trans.Translate (Dir*MoveSpeed*Time.deltaTime);
			// Dir is exactly 1 or -1 on x, so the equality tests hold. Beyond 0.72 in the
			// direction of travel the chest stops reacting to gestures, and at 1 it is removed.
			if ((Dir.x == 1f && m_trans.position.x >= 0.72f) || (Dir.x == -1f && m_trans.position.x <= -0.72f))
			{
				GameControl.Instance.Distinguish.OnGesturedised-=GestureDown;
			}
			
			if (Mathf.Abs(m_trans.position.x) >= 1f)
			{
				Destroy(gameObject);
			}
		}
	}
	void GestureDown(string name)
	{
		if (name == GameControl.Instance.IconNames[CurrentIndex] )
		{
			
			Life--;
			// Life starts at 1, so the first match goes straight to StartDestroy.
			if(Life!=0)
			{
				CurrentIndex = Random.Range (0,GameControl.Instance.Icons.Length);
				// Draws again until the index is not yet on this chest's list.
				while(IndexRepeat())
				{
					CurrentIndex = Random.Range (0,GameControl.Instance.Icons.Length);
				}
				IconIndexs.Add (CurrentIndex);
				Item_Icon.GetComponent<UnityEngine.UI.Image>().sprite = GameControl.Instance.Icons [CurrentIndex];
			}
			else
			{
				StartCoroutine("StartDestroy");
			}
		}
		else if(name=="01")
		{
			StartCoroutine("bolt");
		}
		
	}

	bool IndexRepeat()
	{
		for (int i = 0; i < IconIndexs.Count;i++)
		{
			if(IconIndexs[i]==CurrentIndex)
			{
				return true;
			}
		}
		return false;
	}

	IEnumerator StartDestroy()
	{
		m_anim.SetBool("Dead", true);
		GameControl.Instance.Distinguish.OnGesturedised-=GestureDown;
		for (int i = 0; i < GameControl.Instance.ItemChestBody.Length;i++)
		{
			GameObject part = Instantiate(Particles,m_trans.position,Quaternion.identity);
			part.GetComponent<SpriteRenderer>().sprite = GameControl.Instance.ItemChestBody[i];
		}

		for (int i = 0; i < 8; i++)
		{
			Instantiate(MoneyPrefab,m_trans.position,Quaternion.identity);
		}
		// Dead stops FixedUpdate from moving or destroying the chest while the break animation
		// plays.
		Dead = true;
		m_trans.position += Vector3.up * 0.1f;
		Destroy(m_trans.GetChild(0).gameObject);
		GameControl.score++;
		GameControl.Money += 20;
		yield return new WaitForSeconds(0.64f);
		
		Destroy(gameObject);
	}
	IEnumerator bolt()
	{
		m_anim.SetBool("Thunder", true);
		GameControl.Instance.Distinguish.OnGesturedised-=GestureDown;
		
		yield return new WaitForSeconds(0.5f);
		StartCoroutine("StartDestroy");
	}
}
