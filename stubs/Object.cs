// Stand-in for Unity's scene objects (Unity is not on these machines): Object, GameObject,
// Component, Behaviour, MonoBehaviour and Transform, with only the members the scripts and the
// host call. There is no parenting, so a local position is the position.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>False when null or destroyed.</summary>
        public static implicit operator bool(Object target) => target != null && !target.destroyed;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object target) => Engine.doomed.Add(target);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;

        /// <summary>Clones the GameObject with copies of its components, named "NAME(Clone)".</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (original as Component)?.gameObject ?? (GameObject)original;
            var clone = new GameObject(source.name + "(Clone)");
            foreach (var component in source.components.Skip(1))
            {
                var copy = (Component)component.MemberwiseClone();
                if (copy is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = false;
                clone.Attach(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return original is Component ? clone.components[source.components.IndexOf((Component)original)] : clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        /// <summary>Joins the running scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name on each of its components.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!Engine.Broadcast(this, methodName, value))
                throw new System.MissingMethodException(name, methodName);
        }

        /// <summary>Null when absent or destroyed.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>A disabled behaviour gets no Update; its coroutines go on.</summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StartCoroutine(string methodName) => Engine.Send(this, methodName);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 localPosition { get => position; set => position = value; }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Transform target)
        {
            var to = target.position - position;
            float level = System.MathF.Sqrt(to.x * to.x + to.z * to.z);
            if (level > 0f || to.y != 0f)
                rotation = Quaternion.Euler(System.MathF.Atan2(-to.y, level) * Mathf.Rad2Deg, System.MathF.Atan2(to.x, to.z) * Mathf.Rad2Deg, 0f);
        }

        /// <summary>The old two-argument form: turns it about a world axis through its own position,
        /// angle in radians.</summary>
        public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AxisAngle(axis, angle) * rotation;
    }
}
