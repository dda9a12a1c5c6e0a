/*
 * Moves an object right in FixedUpdate. Once it passes EndX, it spawns one copy at CreateX under
 * the same parent so the strip continues, and it destroys itself once past DestroyX.
 */
using UnityEngine;

public class HorizontalScroll : MonoBehaviour {

	public float RollSpeed;
	private Transform m_trans;
	public GameObject PrefabSprite;
	public float StartX;
	public float EndX;
	public float CreateX;
	public float DestroyX;
	private bool Created;
	
	// Use this for initialization
	void Start () {
		m_trans = transform;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		m_trans.Translate (Vector3.right * RollSpeed * Time.deltaTime);
		// Created limits each object to spawning exactly one successor.
		if(!Created)
		{
			if (m_trans.localPosition.x > EndX)
			{
				GameObject temp = Instantiate(PrefabSprite,Vector3.zero,m_trans.rotation);
				temp.transform.parent = m_trans.parent;
				temp.transform.localScale = m_trans.localScale;
				temp.transform.localPosition = new Vector3(CreateX,m_trans.localPosition.y,0);
				Created = true;
			}
		}
		if (m_trans.localPosition.x > DestroyX)
		{
			Destroy(gameObject);
		}
	}
}
