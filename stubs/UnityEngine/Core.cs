// Stand-in for the Unity engine's object model (Unity cannot run here).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a GameObject original works here, unlike Unity, which also clones from a component
        /// and returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = Copy(source);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent);
            return copy as T;
        }

        static GameObject Copy(GameObject source)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            var from = (RectTransform)source.transform;
            var to = (RectTransform)copy.transform;
            to.anchoredPosition = from.anchoredPosition;
            to.sizeDelta = from.sizeDelta;
            foreach (Component c in source.list.Skip(1))
                copy.Attach(CopyComponent(c));
            foreach (Transform child in from.children.ToList())
                Copy(child.gameObject).transform.SetParent(to);
            return copy;
        }

        static Component CopyComponent(Component c)
        {
            var copy = (Component)System.Activator.CreateInstance(c.GetType(), true);
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                    f.SetValue(copy, f.GetValue(c));
            if (copy is UI.Button b) b.onClick = new UI.Button.ButtonClickedEvent();
            if (copy is UI.Toggle tg) tg.onValueChanged = new UI.Toggle.ToggleEvent();
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null) FrameLoop.pending.Add(obj);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        internal readonly List<Component> list = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity a plain new GameObject gets a
            // Transform.
            transform = Attach(new RectTransform());
            FrameLoop.roots.Add(this);
        }

        public Transform transform { get; }
        public IReadOnlyList<Component> components => list;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes in this stub; Unity also calls OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => active = value;

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            list.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        public T GetComponent<T>()
        {
            foreach (Component c in list)
                if (c is T t) return t;
            return default;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentLink;

        public Transform parent { get => parentLink; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        internal void Unlink()
        {
            if (parentLink != null) parentLink.children.Remove(this);
            else FrameLoop.roots.Remove(gameObject);
            parentLink = null;
        }

        public void SetParent(Transform p)
        {
            Unlink();
            parentLink = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.destroyed) FrameLoop.roots.Add(gameObject);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
        /// <summary>
        /// The rect here is sizeDelta placed at 0,0; in Unity it also depends on anchors, and its
        /// corner sits at minus the pivot times the size.
        /// </summary>
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }
}
