// Stand-in for the LeanTween plug-in: tweens that move, turn and scale an object over frame time
// (a plain linear ease for every ease type) and call their completion once at the end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { easeSpring, easeShake, easeInOutQuad }

public class LTDescr
{
    internal GameObject target;
    internal Action<float> apply;
    internal float time, elapsed;
    internal Action onComplete;
    public LTDescr setEase(LeanTweenType ease) => this;
    public LTDescr setOnComplete(Action complete) { onComplete = complete; return this; }
}

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject go, float time, Vector3 from, Vector3 to, Action<Transform, Vector3> set)
    {
        Transform tf = go.transform;
        var d = new LTDescr { target = go, time = time, apply = t => set(tf, from + (to - from) * t) };
        tweens.Add(d);
        return d;
    }
    public static LTDescr moveX(GameObject go, float to, float time) { var p = go.transform.position; return Add(go, time, p, new Vector3(to, p.y, p.z), (t, v) => t.position = v); }
    public static LTDescr moveY(GameObject go, float to, float time) { var p = go.transform.position; return Add(go, time, p, new Vector3(p.x, to, p.z), (t, v) => t.position = v); }
    public static LTDescr move(GameObject go, Vector3 to, float time) => Add(go, time, go.transform.position, to, (t, v) => t.position = v);
    public static LTDescr moveLocalX(GameObject go, float to, float time) { var p = go.transform.localPosition; return Add(go, time, p, new Vector3(to, p.y, p.z), (t, v) => t.localPosition = v); }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) => Add(go, time, go.transform.localPosition, to, (t, v) => t.localPosition = v);
    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) => Add(go, time, go.transform.localEulerAngles, to, (t, v) => t.localEulerAngles = v);
    public static LTDescr scaleX(GameObject go, float to, float time) { var s = go.transform.localScale; return Add(go, time, s, new Vector3(to, s.y, s.z), (t, v) => t.localScale = v); }
    public static void cancel(GameObject go) { tweens.RemoveAll(d => d.target == go); }

    internal static void Tick(float dt)
    {
        foreach (var d in tweens.ToList())
        {
            if (!tweens.Contains(d)) continue;
            if (!d.target) { tweens.Remove(d); continue; }
            d.elapsed += dt;
            float t = d.time <= 0 ? 1 : Math.Min(1, d.elapsed / d.time);
            d.apply(t);
            if (t < 1) continue;
            tweens.Remove(d);
            if (d.onComplete != null) Engine.Guard(d.onComplete);
        }
    }
}
