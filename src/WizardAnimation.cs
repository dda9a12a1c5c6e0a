/*
 * Serializable settings holding head and body position lists, an index range and a frame rate.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WizardAnimation
    {
        public Vector3[] HeadAnimPos;
        public Vector3[] BodyAnimPos;
        public int StartIndex;
        public int EndIndex;
        public int FrameRate;
    }
