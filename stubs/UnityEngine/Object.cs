/*
 * Stand-in for the Unity engine: objects, game objects, components and transforms. Game objects
 * join the scene that is loaded when they are made; components get Awake as the engine gives it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.Wake();
            return clone;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            // As the serializer gives scene objects: null public strings, lists and arrays start empty.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.GetValue(component) != null)
                    continue;
                if (field.FieldType == typeof(string))
                    field.SetValue(component, "");
                else if (field.FieldType.IsArray)
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            }
            Attach(component);
            if (activeInHierarchy)
                Engine.Awake(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            // Here the object's own component is returned even when the object itself is inactive,
            // while Unity's GetComponentInChildren by default searches only active game objects,
            // this one included.
            T own = GetComponent<T>();
            if (own != null)
                return own;
            return transform.children.Where(c => c.gameObject.activeSelf).Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            if (value)
                Wake();
            else
                Engine.StopCoroutines(this);
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches here, while Unity's GameObject.Find also reads a name
            // containing a slash as a path through the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.SelfAndDescendants()));
        }

        /// <summary>Awake for every component not yet awoken on the active part of this hierarchy.</summary>
        internal void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component component in components.ToList())
                Engine.Awake(component);
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Wake();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { layer = layer, activeSelf = activeSelf };
            clone.transform.localScale = transform.localScale;
            clone.transform.rotation = transform.rotation;
            if (parent != null)
                clone.transform.SetParent(parent);
            clone.transform.position = transform.position;
            // Components are copied member by member, so a reference one holds to another object
            // or component still points into the original hierarchy, while Unity's Instantiate
            // points references within the copied hierarchy at their copies.
            foreach (Component component in components.Skip(1))
                clone.Attach(component.CloneFor(clone));
            foreach (Transform child in transform.children)
                child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            return (Component)MemberwiseClone();
        }

        /// <summary>The engine's own work for this component each frame: animation, audio.</summary>
        internal virtual void Step(float deltaTime)
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour clone = (MonoBehaviour)base.CloneFor(owner);
            clone.awoken = false;
            clone.started = false;
            return clone;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            ParameterInfo[] parameters = method.GetParameters();
            object[] arguments = parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) };
            return StartCoroutine((IEnumerator)method.Invoke(this, arguments));
        }
    }

    public class Transform : Component
    {
        private Vector3 localPosition;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // World position here is only the sum of local offsets, with no parent rotation or
            // scale applied, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Keeps the world position, as the engine does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform Find(string childName)
        {
            // Only direct children are searched, by exact name, while Unity's Transform.Find also
            // takes a slash-separated path to deeper descendants.
            return children.FirstOrDefault(c => c.gameObject.name == childName);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
