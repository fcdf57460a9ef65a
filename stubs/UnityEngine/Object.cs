// A plain stand-in for the Unity engine: objects in the one scene, their cloning and destruction.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == treats a destroyed object as null, as the engine does
    public class Object
    {
        string ownName;
        public virtual string name { get => ownName; set => ownName = value; }
        internal virtual bool gone => false;

        public static bool operator ==(Object a, Object b) => Missing(a) ? Missing(b) : !Missing(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        static bool Missing(Object o) => ReferenceEquals(o, null) || o.gone;

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Copy(null);
            clone.name = original.name + "(Clone)";
            // The clone is set active even when the original is inactive, so copies of the host's
            // inactive prefabs run; Unity's Instantiate keeps the original's active state.
            clone.active = true;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (GameObject o in clone.Tree())
            {
                foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>())
                {
                    script.Send("Awake");
                }
            }
            return clone;
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal bool active = true, left;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal override bool gone => left;
        // Inactive objects are prefabs here: no messages, no physics, no ray hits, not found.
        internal bool activeInHierarchy => active && !left && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);

        /// <summary>
        /// A tag that no live object carries gives null here, even one the project never defined;
        /// Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.tag == tag).ToArray();

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components)
            {
                Component clone = c.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                {
                    script.started = false;
                }
                copy.components.Add(clone);
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }
}
