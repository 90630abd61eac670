// Stand-in for the LeanTween tweening asset: rotateAround and move really run, driven by the
// Update of a hidden object that survives scene loads.
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal float time, delay, elapsed;
    internal int repeat = 1;
    internal Vector3 axis, from, to;
    internal float degrees, turned;
    internal bool rotate, begun;

    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setRepeat(int r) { repeat = r; return this; }

    /// <summary>Advances the tween; false once it has finished all its repeats.</summary>
    internal bool Advance(float dt)
    {
        if (!target) return false;
        if (delay > 0) { delay -= dt; return true; }
        if (!begun) { begun = true; from = target.transform.position; }
        elapsed = Mathf.Min(elapsed + dt, time);
        float t = time > 0 ? elapsed / time : 1f;
        if (rotate)
        {
            float step = degrees * t - turned;
            target.transform.Rotate(axis, step);
            turned += step;
        }
        else target.transform.position = Vector3.Lerp(from, to, t);
        if (elapsed < time) return true;
        if (repeat > 0 && --repeat == 0) return false;
        elapsed = 0; turned = 0;
        if (!rotate) target.transform.position = from;
        return true;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(LTDescr d)
    {
        if (!runner)
        {
            var go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        runner.tweens.Add(d);
        return d;
    }

    public static LTDescr rotateAround(GameObject go, Vector3 axis, float degrees, float time) =>
        Add(new LTDescr { target = go, axis = axis, degrees = degrees, time = time, rotate = true });

    public static LTDescr move(GameObject go, Vector3 to, float time) =>
        Add(new LTDescr { target = go, to = to, time = time });

    void Update() => tweens.RemoveAll(t => !t.Advance(Time.deltaTime));
}
