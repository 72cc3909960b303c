// Stand-in for the Unity engine: objects, components and behaviours as the game's scripts use them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Copies the object with its components and their field values into the scene at position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)", original.tag);
            copy.components.Clear();
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.started = false;
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                Engine.objects.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Makes an object in the scene, or, with inScene false, a prefab that only Instantiate uses.
        /// </summary>
        public GameObject(string name, string tag = "Untagged", bool inScene = true)
        {
            this.name = name;
            this.tag = tag;
            transform = AddComponent<Transform>();
            if (inScene)
                Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add((Engine.time + time, this, methodName));

        /// <summary>Calls a message such as Update, private or not, if this behaviour has it.</summary>
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, args);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    /// <summary>An axis-aligned box of the given size around its object's x and y.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }
}
