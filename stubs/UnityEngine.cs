// Stand-in for the Unity engine (UnityEngine), written from what the scripts in src/ call:
// one process, one scene of GameObjects, frames run by StandIn.RunFrame, nothing drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Copies the original's GameObject and its children; references among them point at the copies
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject root = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            foreach (GameObject old in root.Tree())
            {
                GameObject copy = new GameObject(old.name);
                // The root copy is always active here, while in Unity a clone keeps the original's
                // active state.
                copy.SetActive(old == root || old.activeSelf);
                copies[old] = copy;
                foreach (Component component in old.Components)
                {
                    copies[component] = component is Transform ? copy.transform : copy.Add((Component)Activator.CreateInstance(component.GetType()));
                }
            }
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(Declared))
                    {
                        object value = field.GetValue(pair.Key);
                        // Only value-type, string and Object fields are copied. Others, such as
                        // lists, keep what the new component's initializers made, whereas Unity
                        // also copies serialized lists.
                        if (field.FieldType.IsValueType || value is string || value is Object)
                        {
                            field.SetValue(pair.Value, value is Object o && copies.TryGetValue(o, out Object copy) ? copy : value);
                        }
                    }
                }
            }
            return (T)copies[original];
        }

        // Takes effect at the end of the frame
        public static void Destroy(Object obj) => StandIn.Destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        internal static List<GameObject> Scene = new List<GameObject>();
        internal List<Component> Components = new List<Component>();
        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public static GameObject Find(string name) => Scene.Find(g => g.name == name && g.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        // This object and those under it
        internal List<GameObject> Tree() => Scene.Where(g => g.transform.IsUnder(transform)).ToList();

        internal Component Add(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void OnDestroyed() { }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class ScriptableObject : Object { }

    public class Transform : Component
    {
        /// <summary>
        /// Position is a plain field, so moving a parent does not move its children, unlike Unity's
        /// world position.
        /// </summary>
        public Vector3 position;
        public Transform parent;
        public Numerics.Vector3 forward = Numerics.Vector3.UnitZ;

        public void LookAt(Vector3 worldPosition) => forward = Numerics.Vector3.Normalize(Direction(worldPosition - position));

        // Turns the facing direction about the axis by degrees
        public void Rotate(Vector3 axis, float angle)
        {
            forward = Numerics.Vector3.Transform(forward, Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(Direction(axis)), angle * MathF.PI / 180));
        }

        static Numerics.Vector3 Direction(Vector3 v) => new Numerics.Vector3(v.x, v.y, v.z);

        internal bool IsUnder(Transform root) => this == root || parent != null && parent.IsUnder(root);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public enum KeyCode { F }

    public static class Input
    {
        internal static HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => Pressed.Contains(key);
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }

    // The host's own calls, for the start and the tests; not Unity's
    public static class StandIn
    {
        internal static List<Object> Destroyed = new List<Object>();
        static HashSet<MonoBehaviour> Started = new HashSet<MonoBehaviour>();

        public static void NewScene()
        {
            GameObject.Scene.Clear();
            Destroyed.Clear();
            Started.Clear();
            Input.Pressed.Clear();
        }

        // The key holds for the next frame
        public static void Press(KeyCode key) => Input.Pressed.Add(key);

        public static void RunFrame()
        {
            // Each frame only Start and Update are called here. Awake, OnEnable, LateUpdate and
            // the other Unity messages never run.
            List<MonoBehaviour> live = GameObject.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).OfType<MonoBehaviour>().ToList();
            live.Where(Started.Add).ToList().ForEach(b => Call(b, "Start"));
            live.ForEach(b => Call(b, "Update"));
            foreach (Object obj in Destroyed)
            {
                if (obj is GameObject gameObject)
                {
                    foreach (GameObject gone in gameObject.Tree())
                    {
                        GameObject.Scene.Remove(gone);
                        gone.Components.ForEach(c => c.OnDestroyed());
                    }
                }
                else if (obj is Component component)
                {
                    component.gameObject.Components.Remove(component);
                    component.OnDestroyed();
                }
            }
            Destroyed.Clear();
            Input.Pressed.Clear();
        }

        // Private methods and those of a base class count; an exception is printed and the frame goes on
        static void Call(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = null;
            for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                method = type.GetMethod(name, Object.Declared);
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException ex)
            {
                Console.WriteLine(ex.InnerException);
            }
        }
    }
}

// The scripts only name these namespaces
namespace UnityEngine.Rendering { class Marker { } }
namespace UnityEngine.UIElements { class Marker { } }
