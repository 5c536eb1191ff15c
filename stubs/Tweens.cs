// Stand-ins for DOTween (DG.Tweening) and iTween: tweens on a Transform, run by Engine.Tick. They
// move linearly (eases are kept, not applied), land on their end value after their time, and end
// with their object.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBounce, OutElastic, OutQuint }

    public class Tween
    {
        internal Transform target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Func<Vector3, Vector3> end;
        internal int delay, length, elapsed;
        Vector3 from, to;
        Action complete;

        public Tween SetEase(Ease ease) => this;
        public Tween OnComplete(Action action)
        {
            complete = action;
            return this;
        }

        // The start value is read when the delay is over.
        internal void update()
        {
            if (!target)
                Engine.tweens.Remove(this);
            else if (++elapsed > delay)
            {
                if (elapsed == delay + 1)
                    to = end(from = get());
                var t = (float)(elapsed - delay) / length;
                set(t >= 1 ? to : from + (to - from) * t);
                if (t >= 1)
                {
                    Engine.tweens.Remove(this);
                    complete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        internal static Tween add(Transform t, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, float time, float delay = 0)
        {
            var tween = new Tween { target = t, get = get, set = set, end = end, delay = Engine.stepsFor(delay), length = Math.Max(1, Engine.stepsFor(time)) };
            Engine.tweens.Add(tween);
            return tween;
        }
        internal static Tween move(Transform t, Func<Vector3, Vector3> end, float time, float delay = 0) =>
            add(t, () => t.position, v => t.position = v, end, time, delay);
        static Tween moveLocal(Transform t, Func<Vector3, Vector3> end, float time) => add(t, () => t.localPosition, v => t.localPosition = v, end, time);
        static Tween scale(Transform t, Func<Vector3, Vector3> end, float time) => add(t, () => t.localScale, v => t.localScale = v, end, time);

        public static Tween DOLocalMoveX(this Transform t, float x, float time) => moveLocal(t, v => new Vector3(x, v.y, v.z), time);
        public static Tween DOLocalMoveY(this Transform t, float y, float time) => moveLocal(t, v => new Vector3(v.x, y, v.z), time);
        public static Tween DOMoveX(this Transform t, float x, float time) => move(t, v => new Vector3(x, v.y, v.z), time);
        public static Tween DOScale(this Transform t, Vector3 s, float time) => scale(t, v => s, time);
        public static Tween DOScaleY(this Transform t, float y, float time) => scale(t, v => new Vector3(v.x, y, v.z), time);
        public static void DOKill(this Transform t) => Engine.tweens.RemoveAll(w => w.target == t);
    }
}

// Moves in world space; of the hash, "x", "y", "time" and "delay" are read.
public static class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        // An odd number of arguments throws here on the missing last value, while iTween's Hash
        // checks the count first, logs an error and returns null.
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }
    static float get(Hashtable hash, string key, float fallback) => hash.ContainsKey(key) ? Convert.ToSingle(hash[key]) : fallback;
    static void move(GameObject target, Hashtable hash, Func<Vector3, Vector3> end) =>
        DG.Tweening.ShortcutExtensions.move(target.transform, end, get(hash, "time", 1), get(hash, "delay", 0));

    public static void MoveBy(GameObject target, Hashtable hash) => move(target, hash, v => v + new Vector3(get(hash, "x", 0), get(hash, "y", 0), 0));
    public static void MoveTo(GameObject target, Hashtable hash) => move(target, hash, v => new Vector3(get(hash, "x", v.x), get(hash, "y", v.y), v.z));
}
