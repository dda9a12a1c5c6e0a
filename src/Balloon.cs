/*
 * Pops an enemy's balloon when a recognized gesture name equals the name of the balloon sprite at
 * its index. BalloonInit must run first to set the enemy and index and subscribe. Pop
 * unsubscribes, tints the balloon, plays BallPop and tells the enemy, then waits until the
 * animation passes 0.475 of its length before destroying it.
 */
using System.Collections;
using UnityEngine;

public class Balloon : MonoBehaviour
{
    Transform m_enemy;
    int m_index;
    Animator m_anim;
    SpriteRenderer m_renderer;

    void Awake()
    {
        m_anim = GetComponent<Animator>();
        m_renderer = GetComponent<SpriteRenderer>();
    }

    public void BalloonInit(Transform enemy, int index)
    {
        m_enemy = enemy;
        m_index = index;
        GameControl.Instance.Distinguish.OnGesturedised += OnGesture;
    }

    void OnGesture(string name)
    {
        if (name == GameControl.Instance.BalloonSprites[m_index].name)
        {
            Pop();
        }
    }

    public void Pop()
    {
        GameControl.Instance.Distinguish.OnGesturedised -= OnGesture;
        m_renderer.color = GameControl.Instance.BalloonColors[m_index];
        m_anim.Play(Animator.StringToHash("BallPop"));
        m_enemy.GetComponent<EnemyControl>().BallPop();
        StartCoroutine("PopEnd");
    }

    IEnumerator PopEnd()
    {
        AnimatorStateInfo info;
        do
        {
            yield return null;
            info = m_anim.GetCurrentAnimatorStateInfo(0);
        } while (info.normalizedTime < 0.475f);
        Destroy(gameObject);
    }
}
