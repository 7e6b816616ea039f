// Stand-in for iTween: position tweens (MoveTo, MoveAdd) and the camera fade, run frame by frame
// in a straight line; ease types are accepted and not shaped.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo, easeInOutBack }

    /// <summary>The fade object's alpha: 0 clear, 1 covered.</summary>
    public class Fade : MonoBehaviour
    {
        public float alpha;
    }

    const string FadeName = "iTween Camera Fade";

    float _time, _delay, _elapsed, _done;
    bool _ignoreTimeScale;
    Func<Action<float>> _begin;
    Action<float> _apply;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves to the given coordinates over "time" after "delay"; axes not given stay. On
    /// starting it stops the tweens already running on the target, as the newer move wins.</summary>
    public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, () =>
    {
        foreach (var component in target.components)
            if (component is iTween running && running._apply != null)
                Destroy(running);
        Vector3 from = target.transform.position, to = from;
        if (args.ContainsKey("x"))
            to.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y"))
            to.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z"))
            to.z = Convert.ToSingle(args["z"]);
        return share => target.transform.position += (to - from) * share;
    });

    public static void MoveAdd(GameObject target, Vector3 amount, float time) =>
        Add(target, Hash("time", time), () => share => target.transform.position += amount * share);

    /// <summary>One fade object a level.</summary>
    public static void CameraFadeAdd()
    {
        if (!GameObject.Find(FadeName))
            new GameObject(FadeName).AddComponent<Fade>();
    }

    public static void CameraFadeTo(float amount, float time)
    {
        var fade = GameObject.Find(FadeName).GetComponent<Fade>();
        Add(fade.gameObject, Hash("time", time), () =>
        {
            float from = fade.alpha;
            return share => fade.alpha += (amount - from) * share;
        });
    }

    /// <summary>From the given alpha back to clear.</summary>
    public static void CameraFadeFrom(float amount, float time)
    {
        GameObject.Find(FadeName).GetComponent<Fade>().alpha = amount;
        CameraFadeTo(0f, time);
    }

    static void Add(GameObject target, Hashtable args, Func<Action<float>> begin)
    {
        var tween = target.AddComponent<iTween>();
        tween._time = Convert.ToSingle(args["time"]);
        tween._delay = Convert.ToSingle(args["delay"]);
        tween._ignoreTimeScale = args["ignoretimescale"] is true;
        tween._begin = begin;
    }

    /// <summary>Each frame adds this frame's share of the whole move, so other motion adds to it.</summary>
    void Update()
    {
        _elapsed += _ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (_elapsed < _delay)
            return;
        _apply ??= _begin();
        float done = _time > 0f ? Math.Min(1f, (_elapsed - _delay) / _time) : 1f;
        _apply(done - _done);
        _done = done;
        if (done >= 1f)
            Destroy(this);
    }
}
