// Stand-in for the FingerGestures plug-in: point-cloud gesture recognizer (own code).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class PointCloudGestureTemplate
{
    public string name;
    public float[] points; // normalized cloud: x0,y0,x1,y1,...
}

public class PointCloudGesture
{
    public PointCloudGestureTemplate RecognizedTemplate;
}

public class PointCloudRecognizer : MonoBehaviour
{
    const int SampleCount = 32;
    public float MaxMatchDistance = 0.8f;

    List<float> stroke = new List<float>();
    List<PointCloudGestureTemplate> templates;

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Vector3 p = Input.mousePosition;
            int n = stroke.Count;
            if (n == 0 || stroke[n - 2] != p.x || stroke[n - 1] != p.y)
            {
                stroke.Add(p.x);
                stroke.Add(p.y);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (stroke.Count >= 4)
            {
                // In this stub, templates are parsed once from a text asset named Gestures; in
                // FingerGestures they are template assets assigned to the recognizer.
                if (templates == null)
                    templates = ParseTemplates(Resources.Load<TextAsset>("Gestures").text);
                float dist;
                PointCloudGestureTemplate best = Match(stroke.ToArray(), templates, out dist);
                if (best != null && dist <= MaxMatchDistance)
                {
                    PointCloudGesture gesture = new PointCloudGesture();
                    gesture.RecognizedTemplate = best;
                    gameObject.SendMessage("OnCustomGesture", gesture);
                }
            }
            stroke.Clear();
        }
    }

    // One template a line: "Name x,y x,y ..."
    static List<PointCloudGestureTemplate> ParseTemplates(string text)
    {
        List<PointCloudGestureTemplate> list = new List<PointCloudGestureTemplate>();
        foreach (string line in text.Split('\n'))
        {
            string[] parts = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 3)
                continue;
            float[] raw = new float[(parts.Length - 1) * 2];
            for (int i = 1; i < parts.Length; i++)
            {
                string[] xy = parts[i].Split(',');
                raw[i * 2 - 2] = float.Parse(xy[0], CultureInfo.InvariantCulture);
                raw[i * 2 - 1] = float.Parse(xy[1], CultureInfo.InvariantCulture);
            }
            PointCloudGestureTemplate t = new PointCloudGestureTemplate();
            t.name = parts[0];
            t.points = Normalize(raw);
            if (t.points != null)
                list.Add(t);
        }
        return list;
    }

    static PointCloudGestureTemplate Match(float[] raw, List<PointCloudGestureTemplate> list, out float bestDist)
    {
        PointCloudGestureTemplate best = null;
        bestDist = float.MaxValue;
        float[] pts = Normalize(raw);
        if (pts == null)
            return null;
        foreach (PointCloudGestureTemplate t in list)
        {
            float d = GreedyMatch(pts, t.points);
            if (d < bestDist) { bestDist = d; best = t; }
        }
        return best;
    }

    // Resample along the path, scale by the larger bounding-box side, move the centroid to the origin.
    static float[] Normalize(float[] raw)
    {
        int m = raw.Length / 2;
        float total = 0f;
        for (int i = 1; i < m; i++)
            total += Dist(raw, i - 1, raw, i);
        if (total <= 0f)
            return null;
        float step = total / (SampleCount - 1), acc = 0f, px = raw[0], py = raw[1];
        float[] res = new float[SampleCount * 2];
        res[0] = px;
        res[1] = py;
        int k = 1;
        for (int i = 1; i < m && k < SampleCount; i++)
        {
            float qx = raw[i * 2], qy = raw[i * 2 + 1];
            float d = (float)Math.Sqrt((qx - px) * (qx - px) + (qy - py) * (qy - py));
            while (d > 0f && acc + d >= step && k < SampleCount)
            {
                float f = (step - acc) / d;
                px += f * (qx - px);
                py += f * (qy - py);
                res[k * 2] = px;
                res[k * 2 + 1] = py;
                k++;
                d = (float)Math.Sqrt((qx - px) * (qx - px) + (qy - py) * (qy - py));
                acc = 0f;
            }
            acc += d;
            px = qx;
            py = qy;
        }
        for (; k < SampleCount; k++)
        {
            res[k * 2] = raw[m * 2 - 2];
            res[k * 2 + 1] = raw[m * 2 - 1];
        }
        float minX = res[0], maxX = res[0], minY = res[1], maxY = res[1], cx = 0f, cy = 0f;
        for (int i = 0; i < SampleCount; i++)
        {
            float x = res[i * 2], y = res[i * 2 + 1];
            minX = Math.Min(minX, x); maxX = Math.Max(maxX, x);
            minY = Math.Min(minY, y); maxY = Math.Max(maxY, y);
            cx += x / SampleCount;
            cy += y / SampleCount;
        }
        float size = Math.Max(Math.Max(maxX - minX, maxY - minY), 1e-5f);
        for (int i = 0; i < SampleCount; i++)
        {
            res[i * 2] = (res[i * 2] - cx) / size;
            res[i * 2 + 1] = (res[i * 2 + 1] - cy) / size;
        }
        return res;
    }

    // Greedy cloud match from several start points, in both directions; lower is better.
    static float GreedyMatch(float[] a, float[] b)
    {
        int step = (int)Math.Sqrt(SampleCount);
        float min = float.MaxValue;
        for (int i = 0; i < SampleCount; i += step)
            min = Math.Min(min, Math.Min(CloudDistance(a, b, i), CloudDistance(b, a, i)));
        return min;
    }

    static float CloudDistance(float[] a, float[] b, int start)
    {
        bool[] used = new bool[SampleCount];
        float sum = 0f;
        for (int n = 0; n < SampleCount; n++)
        {
            int i = (start + n) % SampleCount, index = -1;
            float best = float.MaxValue;
            for (int j = 0; j < SampleCount; j++)
            {
                float d = used[j] ? float.MaxValue : Dist(a, i, b, j);
                if (d < best) { best = d; index = j; }
            }
            used[index] = true;
            sum += (1f - (float)n / SampleCount) * best;
        }
        return sum;
    }

    static float Dist(float[] a, int i, float[] b, int j)
    {
        float dx = b[j * 2] - a[i * 2], dy = b[j * 2 + 1] - a[i * 2 + 1];
        return (float)Math.Sqrt(dx * dx + dy * dy);
    }
}
