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
        internal int delay, length;
        int elapsed;
        bool begun;
        Vector3 from, to;
        Action complete;

        public Tween SetEase(Ease ease) { return this; }
        public Tween OnComplete(Action action)
        {
            complete = action;
            return this;
        }

        internal void update()
        {
            if (!target)
            {
                Engine.tweens.Remove(this);
                return;
            }
            if (++elapsed <= delay)
                return;
            if (!begun)
            {
                begun = true;
                from = get();
                to = end(from);
            }
            var t = (float)(elapsed - delay) / length;
            set(t >= 1 ? to : from + (to - from) * t);
            if (t >= 1)
            {
                Engine.tweens.Remove(this);
                if (complete != null)
                    complete();
            }
        }
    }

    public static class ShortcutExtensions
    {
        internal static Tween add(Transform t, bool local, Func<Vector3, Vector3> end, float time, float delay = 0)
        {
            var tween = new Tween { target = t, end = end, delay = Engine.stepsFor(delay), length = Math.Max(1, Engine.stepsFor(time)) };
            tween.get = () => local ? t.localPosition : t.position;
            tween.set = v => { if (local) t.localPosition = v; else t.position = v; };
            Engine.tweens.Add(tween);
            return tween;
        }
        static Tween scale(Transform t, Func<Vector3, Vector3> end, float time)
        {
            var tween = add(t, true, end, time);
            tween.get = () => t.localScale;
            tween.set = v => t.localScale = v;
            return tween;
        }

        public static Tween DOLocalMoveX(this Transform t, float x, float time) { return add(t, true, v => new Vector3(x, v.y, v.z), time); }
        public static Tween DOLocalMoveY(this Transform t, float y, float time) { return add(t, true, v => new Vector3(v.x, y, v.z), time); }
        public static Tween DOMoveX(this Transform t, float x, float time) { return add(t, false, v => new Vector3(x, v.y, v.z), time); }
        public static Tween DOScale(this Transform t, Vector3 s, float time) { return scale(t, v => s, time); }
        public static Tween DOScaleY(this Transform t, float y, float time) { return scale(t, v => new Vector3(v.x, y, v.z), time); }
        public static void DOKill(this Transform t) { Engine.tweens.RemoveAll(w => w.target == t); }
    }
}

// Moves in world space; "x", "y", "time" and "delay" are read, the rest of the hash is kept.
public static class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }
    static float get(Hashtable hash, string key, float fallback) { return hash.ContainsKey(key) ? Convert.ToSingle(hash[key]) : fallback; }

    public static void MoveBy(GameObject target, Hashtable hash)
    {
        DG.Tweening.ShortcutExtensions.add(target.transform, false, v => v + new Vector3(get(hash, "x", 0), get(hash, "y", 0), 0), get(hash, "time", 1), get(hash, "delay", 0));
    }
    public static void MoveTo(GameObject target, Hashtable hash)
    {
        DG.Tweening.ShortcutExtensions.add(target.transform, false, v => new Vector3(get(hash, "x", v.x), get(hash, "y", v.y), v.z), get(hash, "time", 1), get(hash, "delay", 0));
    }
}
