// Stand-in for Unity's math, view, input and raycast: vectors, Mathf, Screen, an orthographic
// Camera (size 5), touches and keys that the host sets, and Physics.Raycast against BoxColliders.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z); }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Abs(float f) { return System.Math.Abs(f); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Screen
    {
        public static int width = 1136, height = 640;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            get
            {
                var g = GameObject.FindGameObjectWithTag("MainCamera");
                return g ? g.GetComponent<Camera>() : null;
            }
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var p = transform.position;
            var aspect = (float)Screen.width / Screen.height;
            return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, v.z);
        }
        public Ray ScreenPointToRay(Vector3 point)
        {
            return new Ray(ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, 0)), new Vector3(0, 0, 1));
        }
    }

    public struct LayerMask
    {
        int value;
        static Dictionary<string, int> layers = new Dictionary<string, int>();
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        // Names are numbered from 8 on, in the order they are first asked for.
        public static int NameToLayer(string name)
        {
            if (!layers.ContainsKey(name))
                layers[name] = 8 + layers.Count;
            return layers[name];
        }
    }

    public class BoxCollider : Behaviour
    {
    }

    public static class Physics
    {
        // Hits the first active BoxCollider on a masked layer whose unit box, scaled, holds the ray's x and y.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            foreach (var g in Engine.objects)
            {
                var box = g.GetComponent<BoxCollider>();
                Vector3 p = g.transform.position, s = g.transform.localScale;
                if (box && box.enabled && g.activeInHierarchy && (layerMask & 1 << g.layer) != 0
                    && Mathf.Abs(ray.origin.x - p.x) * 2 <= Mathf.Abs(s.x) && Mathf.Abs(ray.origin.y - p.y) * 2 <= Mathf.Abs(s.y))
                {
                    hit.transform = g.transform;
                    return true;
                }
            }
            return false;
        }
    }

    public enum TouchPhase { Began, Moved }

    public enum KeyCode { T }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    // The host sets the touches; a key in keys is down for one step.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static List<KeyCode> keys = new List<KeyCode>();
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }
}
