// Stand-in for Unity's math, view, input and raycast: vectors, Mathf, Screen, an orthographic
// Camera (size 5), touches and keys that the host sets, and Physics.Raycast against BoxColliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Abs(float f) => System.Math.Abs(f);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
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
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var p = transform.position;
            var height = 2 * orthographicSize;
            // Unlike Unity, the result keeps the given z instead of one measured from the camera,
            // and the camera's rotation is ignored.
            return new Vector3(p.x + (v.x - 0.5f) * height * Screen.width / Screen.height, p.y + (v.y - 0.5f) * height, v.z);
        }
        public Ray ScreenPointToRay(Vector3 point) =>
            new Ray { origin = ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, 0)), direction = new Vector3(0, 0, 1) };
    }

    public struct LayerMask
    {
        int value;
        static Dictionary<string, int> layers = new Dictionary<string, int>();
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static implicit operator int(LayerMask mask) => mask.value;
        // Names are numbered from 8 on, in the order they are first asked for.
        public static int NameToLayer(string name)
        {
            // Unity returns -1 for a layer name not defined in the project; this stub makes up a
            // new number instead.
            layers.TryAdd(name, 8 + layers.Count);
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
            // Unlike Unity's Raycast, the direction and maxDistance are ignored, and the first
            // match in Engine.objects wins rather than the nearest hit.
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
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }
}
