// Stand-in for Unity's player loop. Engine.Tick() is one fixed step of 0.02 s: Start on new
// MonoBehaviours, FixedUpdate, 2D trigger contacts, then the clock, coroutines and tweens move on,
// pressed keys clear and a pending scene load is done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Engine
    {
        public const float step = 0.02f;
        public static int steps;
        public static List<GameObject> objects = new List<GameObject>();
        // The host registers one builder a scene.
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int pendingScene = -1;
        internal static List<Tween> tweens = new List<Tween>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int wake;
        }

        public static int stepsFor(float seconds) => (int)Math.Round(seconds / step);

        // Runs to the first yield at once.
        internal static void run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (advance(r))
                routines.Add(r);
        }
        static bool advance(Routine r)
        {
            if (!r.body.MoveNext())
                return false;
            r.wake = steps + (r.body.Current is WaitForSeconds wait ? stepsFor(wait.seconds) : 1);
            return true;
        }

        // Messages may be private, as in Unity.
        static void send(MonoBehaviour m, string message, params object[] args) =>
            m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
        static List<T> live<T>() where T : Behaviour =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => c.enabled).ToList();

        public static void Tick()
        {
            foreach (var m in live<MonoBehaviour>().Where(m => !m.started))
            {
                m.started = true;
                send(m, "Start");
            }
            foreach (var m in live<MonoBehaviour>().Where(m => m))
                send(m, "FixedUpdate");
            var boxes = live<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in boxes)
                foreach (var b in boxes.Where(b => b != a && a.overlaps(b)))
                    if (now.Add((a, b)) && !touching.Contains((a, b)))
                        foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                            send(m, "OnTriggerEnter2D", b);
            touching = now;
            steps++;
            foreach (var r in routines.ToList())
                if (!r.owner || (r.wake <= steps && !advance(r)))
                    routines.Remove(r);
            foreach (var t in tweens.ToList())
                t.update();
            Input.keys.Clear();
            if (pendingScene >= 0)
                load(pendingScene);
        }

        // Destroys every object and builds the scene again; static fields live on, as in Unity.
        public static void load(int scene)
        {
            pendingScene = -1;
            foreach (var g in objects.Where(g => !g.transform.parent).ToList())
                Object.Destroy(g);
            scenes[scene]();
        }
    }
}
