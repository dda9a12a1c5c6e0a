/*
 * Draws the player's stroke as a trail of sprite copies while the left mouse button is held during
 * play, and removes each stroke shortly after release. Update stamps copies along the path between
 * frames, parents them under the object tagged LinePos and counts them in currentnum. On MouseUp,
 * AddPointNum queues that count in PointNum, then DestroyLinePoint resets the stroke and destroys
 * the oldest queued stroke 0.1 s later. Recognized gestures reach OnCustomGesture and are passed
 * by name to OnGesturedised subscribers.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class DisTinguish : MonoBehaviour
{

    public delegate void EventHandler(string name);
    public event EventHandler OnGesturedised;
    /// <summary>
    /// Raising an event with no subscribers would throw, so it fires only when a handler is
    /// attached.
    /// </summary>
    void _OnGesturedised(string name)
    {
        if (OnGesturedised != null)
            OnGesturedised(name);
    }

    Vector3 CurrentTouchPos, NextTouchPos;
    float Timer; //按下的时间
    public GameObject LinePrefab;
    public Camera cam;
    Transform LinePos;
    Vector3 CreatePos;
    float Distance;
    Vector3 LineDir;
    float PointWidth;
    List<int> PointNum;
    int currentnum;

    // Use this for initialization
    void Start()
    {
        Timer = 0;
        LinePos = GameObject.FindGameObjectWithTag("LinePos").transform;
        // Width of one trail sprite; Update spaces copies this far apart.
        PointWidth = LinePrefab.GetComponent<SpriteRenderer>().bounds.size.x;
        PointNum = new List<int>();


        // Subscription order matters: AddPointNum must record currentnum before DestroyLine sets
        // it to zero.
        GameControl.Instance.MouseUp += AddPointNum;
        GameControl.Instance.MouseUp += DestroyLinePoint;

    }

    // Update is called once per frame
    void Update()
    {

        if (GameControl.gamestate == GameState.Playing && Input.GetMouseButton(0))
        {
            // Timer is zero only on the first held frame after a reset, so this frame seeds the
            // start point without drawing.
            if (Timer == 0)
            {
                //初始的值
                CurrentTouchPos = cam.ScreenToWorldPoint(Input.mousePosition);
                CurrentTouchPos.z = 0;
            }
            else
            {
                NextTouchPos = cam.ScreenToWorldPoint(Input.mousePosition);
                NextTouchPos.z = 0;
                if (NextTouchPos != CurrentTouchPos)
                {
                    Distance = Vector3.Distance(NextTouchPos, CurrentTouchPos);
                    // Sprite widths covered since the last frame; one width or less gives a single
                    // copy at the midpoint.
                    float num = Distance / PointWidth;
                    if (num <= 1)
                    {
                        CreatePos = (NextTouchPos + CurrentTouchPos) * 0.5f;
                        GameObject t = Instantiate(LinePrefab, CreatePos, Quaternion.identity);
                        t.transform.parent = LinePos;
                        currentnum++;
                    }
                    else
                    {
                        LineDir = (NextTouchPos - CurrentTouchPos).normalized;
                        Vector3 BeginPoint = CurrentTouchPos + LineDir * PointWidth / 2;
                        Vector3 FinalPoint = CurrentTouchPos + LineDir * ((num - 1) * PointWidth + PointWidth / 2);
                        // Runs ceil(num) times and Vector3.Lerp clamps t: width 0.1 and distance
                        // 0.25 give num 2.5, end points 0.05 and 0.2 along the segment, and copies
                        // at 0.05, 0.15 and 0.2.
                        for (int i = 0; i < num; i++)
                        {
                            CreatePos = Vector3.Lerp(BeginPoint, FinalPoint, i / (num - 1));
                            GameObject t = Instantiate(LinePrefab, CreatePos, Quaternion.identity);
                            t.transform.parent = LinePos;
                            currentnum++;
                        }
                    }


                }


                CurrentTouchPos = NextTouchPos;
            }

            Timer += Time.deltaTime;

        }


    }







    void AddPointNum()
    {
        PointNum.Add(currentnum);
    }


    void OnCustomGesture(PointCloudGesture gestures)
    {
        //注意不要在这个函数里将另外一个事件的invoker也写在这里面
        //否则那个事件的invoker将会被重复调用，invoker中的功能则不能正确执行
        //在这里要做的仅仅是通过调用_OnGesturedised将手势命令传出去
        _OnGesturedised(gestures.RecognizedTemplate.name);
        // While the stored start flag is 0, a recognized horizontal or vertical line sets the time
        // scale back to 1.
        if ((PlayerPrefs.GetInt("start") == 0 && gestures.RecognizedTemplate.name == "Horizline") || ((PlayerPrefs.GetInt("start") == 0 && gestures.RecognizedTemplate.name == "Vertline")) )
        {
            Time.timeScale = 1f;
        }
    }

    void DestroyLinePoint()
    {
        StartCoroutine("DestroyLine");
    }

    //在绘制线结束以后再将其销毁
    IEnumerator DestroyLine()
    {
        currentnum = 0;
        Timer = 0;
        yield return new WaitForSeconds(0.1f);
        // Strokes are queued in drawing order and their sprites are appended under LinePos in the
        // same order, so the first PointNum[0] children belong to the oldest stroke; Destroy takes
        // effect at frame end, so indices do not shift during the loop.
        int LineNum = PointNum[0];
        for (int i = 0; i < LineNum; i++)
        {
            Destroy(LinePos.GetChild(i).gameObject);
        }

        PointNum.RemoveAt(0);
    }

}
