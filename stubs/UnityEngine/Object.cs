// Stand-in for Unity's engine: objects, their components and transforms.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Puts a copy of the original's object into the scene; references to the original's own parts point at the copy's.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored, whereas Unity applies it to the copy.
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(source, null, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            foreach (var component in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var part))
                        {
                            field.SetValue(component, part);
                        }
                    }
                }
            }
            Player.Awake(Player.Tree(copy));
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            if (parent != null)
            {
                copy.transform.SetParent(parent);
            }
            copy.transform.localPosition = source.transform.localPosition;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (var component in source.components.Skip(1))
            {
                // MemberwiseClone copies every field, including unserialized ones, and shares
                // lists and arrays with the original. Unity's Instantiate copies only serialized
                // fields and gives the copy its own lists.
                var clone = (Component)component.MemberwiseClone();
                clone.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (var child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        // Takes the object out of the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only GameObjects are accepted here: a component throws InvalidCastException, whereas
            // Unity's Destroy removes just that component. No OnDestroy is called.
            Player.Destroyed.Add((GameObject)obj);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool started;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        // A new object joins the scene, as in Unity.
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Player.Roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here, whereas Unity calls it at once for an active object; in
            // this stub, Awake comes only from scene loading and Instantiate.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get
            {
                var origin = parent == null ? new Vector3(0, 0) : parent.position;
                return new Vector3(origin.x + localPosition.x, origin.y + localPosition.y, origin.z + localPosition.z);
            }
            set
            {
                var origin = parent == null ? new Vector3(0, 0) : parent.position;
                localPosition = new Vector3(value.x - origin.x, value.y - origin.y, value.z - origin.z);
            }
        }

        // Keeps the world position, as Unity does by default.
        public void SetParent(Transform newParent)
        {
            var world = position;
            if (parent == null)
            {
                Player.Roots.Remove(gameObject);
            }
            else
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            newParent.children.Add(this);
            position = world;
        }
    }
}
