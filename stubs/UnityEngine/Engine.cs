// Stands in for the Unity engine: objects, behaviours, transforms, input, time and the frame loop.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of all that a scene holds; it reads false once destroyed.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Destroys the object at the end of this frame, or t seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.due.Add((obj, Engine.time + t));

        /// <summary>
        /// Copies a prefab into the scene; the copies' behaviours start on the next frame.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            return copy;
        }

        public static T[] FindObjectsOfType<T>() => Engine.scene.SelectMany(o => o.components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        internal virtual void DestroyNow() => destroyed = true;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.started = false;
            }
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Calls a message such as Start or Update by name, private or not, as Unity does.
        /// </summary>
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        /// <summary>
        /// A new object joins the scene; a prefab passes inScene false, so only its copies run.
        /// </summary>
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene)
            {
                Engine.scene.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal override void DestroyNow()
        {
            destroyed = true;
            Engine.scene.Remove(this);
            components.ForEach(c => c.destroyed = true);
            // Children go with their parent, as the slime's feelers do.
            Engine.scene.Where(o => o.transform.parent == transform).ToList().ForEach(o => o.DestroyNow());
        }
    }

    /// <summary>
    /// Position and rotation, relative to the parent when there is one, so children turn with it.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        public Vector3 right => rotation * new Vector3(1, 0);

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    /// <summary>
    /// Holds what the host presses; "left" and "right" make the Horizontal axis.
    /// </summary>
    public static class Input
    {
        static HashSet<string> held = new(), heldLastFrame = new();

        /// <summary>
        /// Holds these buttons from the next frame on, each newly pressed.
        /// </summary>
        public static void Press(params string[] buttons)
        {
            held = new(buttons);
            heldLastFrame = new();
        }

        internal static void EndFrame() => heldLastFrame = new(held);

        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !heldLastFrame.Contains(buttonName);

        public static float GetAxisRaw(string axisName) => (GetButton("right") ? 1 : 0) - (GetButton("left") ? 1 : 0);
    }

    /// <summary>
    /// The host's side of the engine: the one scene and its frame loop.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new();
        internal static readonly List<(Object obj, float at)> due = new();
        internal static float time;

        public static void Reset()
        {
            scene.Clear();
            due.Clear();
            time = 0;
            Physics2D.touching.Clear();
            Input.Press();
        }

        /// <summary>
        /// Start for each new behaviour, Update for all, a physics step, then the destroys due.
        /// </summary>
        public static void Frame()
        {
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in behaviours)
            {
                behaviour.Send("Update");
            }
            Physics2D.Step();
            Input.EndFrame();
            foreach (var d in due.Where(d => d.at < time + Time.deltaTime / 2).ToList())
            {
                due.Remove(d);
                d.obj.DestroyNow();
            }
            time += Time.deltaTime;
        }
    }
}
