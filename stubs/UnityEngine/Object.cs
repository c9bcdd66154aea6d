// Stand-in for the Unity engine: objects, components and the transform tree, without rendering.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies a whole tree: names, tags, active flags, local values and components.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Copy(original as GameObject, null);
            copy.transform.localPosition = position;
            return copy as T;
        }

        /// <summary>The copy keeps the original's local values under the new parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Copy(original as GameObject, parent) as T;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = CopyTree(original, parent);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            Transform from = original.transform, to = copy.transform;
            to.SetParent(parent);
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.eulerAngles = from.eulerAngles;
            ((RectTransform)to).sizeDelta = ((RectTransform)from).sizeDelta;
            foreach (Component component in original.components.Skip(1))
                copy.Attach(component.Copy());
            foreach (Transform child in from)
                CopyTree(child.gameObject, to);
            return copy;
        }

        /// <summary>Takes the object out of its parent and the scene at once; it can still be read.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null);
                Player.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object joins the scene at its root.</summary>
        public GameObject(string name)
        {
            this.name = name;
            Attach(new RectTransform());
            Player.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>Finds an active object by its path from a root, "Canvas/PanelMain/butonPlay".</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/', 2);
            GameObject root = Player.roots.FirstOrDefault(o => o.name == parts[0]);
            Transform found = root == null || parts.Length == 1 ? root?.transform : root.transform.Find(parts[1]);
            return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The object's own component first, then its children's.</summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform)
            {
                T found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the coroutine at once up to its first yield; the player loop steps the rest.</summary>
        public void StartCoroutine(IEnumerator routine) { Player.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Player.StopCoroutines(this); }
        public static void print(object message) { System.Console.Error.WriteLine(message); }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    /// <summary>World position is the parent's world position plus the local one; rotation and scale are ignored.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set { Vector3 world = position; SetParent(value); position = world; }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void Translate(Vector3 translation) { localPosition = localPosition + translation; }
        public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }

        /// <summary>Follows a path such as "0/a_1" over children, active or not.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (found == null) return null;
            }
            return found;
        }

        /// <summary>The children, over a copy, so that destroying one inside the loop is safe.</summary>
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
