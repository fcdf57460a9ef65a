// A plain stand-in for the Unity engine: components, the scripts' base class, and bodies for physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool gone => gameObject.gone;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;

        // The scripts' messages are private methods found by name, as the engine finds them.
        internal void Send(string message, params object[] args)
        {
            if (!messages.TryGetValue((GetType(), message), out MethodInfo method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.inverse * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.magnitude > 0)
            {
                float level = MathF.Sqrt(d.x * d.x + d.z * d.z);
                rotation = Quaternion.Euler(-Mathf.Atan2(d.y, level) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
            }
        }

        public void SetParent(Transform p)
        {
            Vector3 place = position;
            Quaternion turn = rotation;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = place;
            rotation = turn;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // Mass 1, one fixed step of force.
        public void AddForce(Vector3 force) => velocity += force * Physics.Step;

        /// <summary>
        /// Sets the place at once through the transform; Unity's MovePosition moves the body during
        /// the next physics step instead.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    // An axis-aligned box centred on its object; it does not turn with it.
    public class Collider : Component
    {
        /// <summary>
        /// Unity's Collider has no size of its own; here every collider is a box of this size, as a
        /// BoxCollider would be.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);
        internal Vector3 min => transform.position - size / 2;
        internal Vector3 max => transform.position + size / 2;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    // Looks straight down from its place, one world unit a screen pixel.
    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// Only x and y of pos are used and the camera's turn is ignored; Unity's ScreenPointToRay
        /// projects through the camera's view instead.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 eye = transform.position;
            return new Ray(new Vector3(eye.x + pos.x, eye.y, eye.z + pos.y), new Vector3(0, -1, 0));
        }
    }
}
