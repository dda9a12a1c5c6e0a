/*
 * Drifts the object along its negative right axis at 0.2 units per second, and only while its x
 * position is strictly between -302 and 302.
 */
using UnityEngine;

public class BirdMove : MonoBehaviour {
    bool isMove = true;
	void Start () {
	
	}
	
	void Update () {
        if (isMove)
        {
            if (transform.position.x > -302)
            {
                if (transform.position.x < 302)
                {
                    transform.Translate(-transform.right * 0.2f * Time.deltaTime);
                }
            }
        }
	}
}
