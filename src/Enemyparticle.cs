/*
 * Flings a debris piece upward on spawn with random spin and sideways drift, and destroys it once
 * it falls below y -1.2. Init starts two endless coroutines: one rotates the transform every
 * frame, the other keeps reapplying the chosen horizontal velocity and leaves the vertical part to
 * gravity.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Enemyparticle : MonoBehaviour {

    Rigidbody2D m_rigid;
    Transform m_trans;
    public float MinAngleSpeed, MaxAngleSpeed;
    public float Velocity;
    void Awake()
    {
        m_trans = transform;
        m_rigid = GetComponent<Rigidbody2D>();
        Init();
    }

    void Update()
    {
        //include certain conditions to slove the bugs
        if (m_trans.position.y < -1.2f)
            Destroy(gameObject);
    }

    void Init()
    {
        float Anglespeed = Random.Range(MinAngleSpeed,MaxAngleSpeed);
        StartCoroutine(StartRotate(Anglespeed));
        int index = Random.Range(0,2);
        float direction = 1f;
        if (index == 0)
        {
            direction = -1f;
        }
        // Sideways speed up to half of Velocity, with its sign set by the coin flip above.
        float velocity = direction * Random.Range(0,0.5f) * Velocity;
        StartCoroutine(StartMove(velocity));

        ///这个值决定了粒子抛出的角度
        float angle = Random.Range(0.85f, 1f);
        // Launches upward at 85 to 100% of Velocity, and the reduced gravity scale gives a slow
        // arc.
        m_rigid.velocity = new Vector2(m_rigid.velocity.x, Velocity * angle);
        m_rigid.gravityScale = 0.3f;
    }

    IEnumerator StartRotate(float speed)
    {
        while (true)
        {
            m_trans.Rotate(Vector3.forward * speed * UnityEngine.Time.deltaTime);
            yield return null;
        }

    }

    IEnumerator StartMove(float VelocityX)
    {
        while (true)
        {
            m_rigid.velocity = new Vector2(VelocityX, m_rigid.velocity.y);
            yield return null;
        }

    }

}
