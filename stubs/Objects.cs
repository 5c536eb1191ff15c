// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): named objects in a hierarchy, with components, kept in Engine.objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string own_name;
        internal bool destroyed;
        public virtual string name { get => own_name; set => own_name = value; }
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Unity destroys at the end of the frame; here it happens at once, and a destroyed object
        /// leaves its parent immediately.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)o;
            go.transform.parent = null;
            go.kill();
        }

        // A deep copy: the object, its children and their components.
        public static GameObject Instantiate(GameObject original)
        {
            // Unity names the copy with a (Clone) suffix; this stub keeps the original name.
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            Transform from = original.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.eulerAngles = from.eulerAngles;
            foreach (var c in original.components.Skip(1))
                copy.add(c.copy());
            foreach (var child in from.children)
                Instantiate(child.gameObject).transform.parent = to;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T AddComponent<T>() where T : Component, new() => (T)add(new T());
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        internal Component add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        internal void kill()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (var c in components)
                c.destroyed = true;
            foreach (var child in transform.children)
                child.gameObject.kill();
        }

        // "a/b": the active root object a, then its child b.
        public static GameObject Find(string path)
        {
            var parts = path.Split('/', 2);
            // Unity's GameObject.Find also matches a plain name at any depth; here the first part
            // must name a root.
            foreach (var g in Engine.objects.Where(g => !g.transform.parent && g.name == parts[0]))
            {
                var t = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
                if (t && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        // A component's name is its object's name.
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        internal Component copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.run(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, eulerAngles, localScale = Vector3.one;

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                // Unity keeps the world position when parent is set; this stub keeps localPosition
                // instead.
                up?.children.Add(this);
            }
        }
        public Vector3 position
        {
            // Parent scale and rotation are left out here, unlike Unity.
            get => up ? up.position + localPosition : localPosition;
            set => localPosition = up ? value - up.position : value;
        }

        // Finds inactive children too.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                t = t?.children.FirstOrDefault(c => c.name == part);
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;
        public void Translate(float x, float y, float z) => localPosition = localPosition + new Vector3(x, y, z);
    }
}
