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

    // A tween takes its start value on its first frame, as LeanTween does; a one-axis tween
    // (axis 0 for x, 1 for y) writes only that axis and leaves the others as they are.
    static LTDescr Add(GameObject go, float time, Vector3 to, Func<Transform, Vector3> get, Action<Transform, Vector3> set, int axis = -1)
    {
        Transform tf = go.transform;
        Vector3? from = null;
        var d = new LTDescr { target = go, time = time };
        d.apply = t =>
        {
            Vector3 now = get(tf), start = from ??= now, v = start + (to - start) * t;
            if (axis == 0) v = new Vector3(v.x, now.y, now.z);
            if (axis == 1) v = new Vector3(now.x, v.y, now.z);
            set(tf, v);
        };
        tweens.Add(d);
        return d;
    }
    public static LTDescr moveX(GameObject go, float to, float time) => Add(go, time, new Vector3(to, 0, 0), t => t.position, (t, v) => t.position = v, 0);
    public static LTDescr moveY(GameObject go, float to, float time) => Add(go, time, new Vector3(0, to, 0), t => t.position, (t, v) => t.position = v, 1);
    public static LTDescr move(GameObject go, Vector3 to, float time) => Add(go, time, to, t => t.position, (t, v) => t.position = v);
    public static LTDescr moveLocalX(GameObject go, float to, float time) => Add(go, time, new Vector3(to, 0, 0), t => t.localPosition, (t, v) => t.localPosition = v, 0);
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) => Add(go, time, to, t => t.localPosition, (t, v) => t.localPosition = v);
    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) => Add(go, time, to, t => t.localEulerAngles, (t, v) => t.localEulerAngles = v);
    public static LTDescr scaleX(GameObject go, float to, float time) => Add(go, time, new Vector3(to, 0, 0), t => t.localScale, (t, v) => t.localScale = v, 0);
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
