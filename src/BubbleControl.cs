/*
 * Moves a bubble carrying one random item from GameControl's list of creatable items; a gesture
 * named like that item uses it and removes the bubble. InitValue must run first to pick the item
 * and subscribe, and both exits, reaching |x| of 1 or being used, unsubscribe before Destroy.
 */
using UnityEngine;

public class BubbleControl : MonoBehaviour
{
    public float MoveSpeed;
    public SpriteRenderer Icon;
    Transform m_trans;
    int ItemIndex;

    void Awake()
    {
        m_trans = transform;
    }

    public void InitValue()
    {
        ItemIndex = GameControl.Instance.CanCreateItemIndex[Random.Range(0, GameControl.Instance.CanCreateItemIndex.Count)];
        Icon.sprite = GameControl.Instance.BubbleIcons[ItemIndex];
        GameControl.Instance.Distinguish.OnGesturedised += GestureDown;
    }

    void FixedUpdate()
    {
        m_trans.Translate(Vector3.right * MoveSpeed * Time.deltaTime);
        if (Mathf.Abs(m_trans.position.x) >= 1f)
        {
            GameControl.Instance.Distinguish.OnGesturedised -= GestureDown;
            Destroy(gameObject);
        }
    }

    void GestureDown(string name)
    {
        if (name == GameControl.Instance.ItemNames[ItemIndex])
        {
            GameControl.Instance.Distinguish.OnGesturedised -= GestureDown;
            GameControl.Instance.UseItem(ItemIndex);
            Destroy(gameObject);
        }
    }
}
