// A plain stand-in for the Unity engine, not Unity itself: objects, components and the transform
// tree, with only what the scripts in src/ and the host's part (example/, tests/) use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Unlike Unity, this Object has no == overload, so a destroyed object still compares unequal
    /// to null; in Unity a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Copies the object with its children and components at the root, at that world position.
        /// Fields that point into the copied hierarchy point to the copy's parts afterwards.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = source.CloneTree(map);
            foreach (Component component in map.Values.OfType<Component>())
            {
                component.Remap(map);
            }
            copy.name = source.name + "(Clone)";
            Engine.roots.Add(copy);
            // The rotation argument is ignored here, and the position is written as the local
            // position of the new root; Unity applies the given rotation to the copy.
            copy.transform.localPosition = position;
            copy.Wake();
            return (T)map[original];
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }

        public static void DestroyObject(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool keepOnLoad;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            Engine.roots.Add(this);
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        /// <summary>
        /// The first object active in the hierarchy with exactly this name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Wake();
            }
            else
            {
                Engine.StopInactiveRoutines();
            }
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (component is RectTransform rect)
            {
                foreach (Transform child in transform.children)
                {
                    child.parentTransform = rect;
                }
                rect.children = transform.children;
                rect.parentTransform = transform.parentTransform;
                rect.localPosition = transform.localPosition;
                components[0] = transform = rect;
            }
            else
            {
                components.Add(component);
            }
            return component;
        }

        /// <summary>
        /// Calls Awake once on each behaviour of this object and its children that is active.
        /// </summary>
        internal void Wake()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Engine.Call(behaviour, "Awake");
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Wake();
            }
        }

        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var copy = (GameObject)MemberwiseClone();
            copy.keepOnLoad = false;
            copy.components = new List<Component>();
            map[this] = copy;
            foreach (Component component in components)
            {
                Component twin = component.Copy(copy);
                copy.components.Add(twin);
                map[component] = twin;
            }
            copy.transform = (Transform)map[transform];
            copy.transform.parentTransform = null;
            copy.transform.children = new List<Transform>();
            foreach (Transform child in transform.children)
            {
                Transform twin = child.gameObject.CloneTree(map).transform;
                twin.parentTransform = copy.transform;
                copy.transform.children.Add(twin);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();

        internal Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is Behaviour behaviour)
            {
                behaviour.awoken = behaviour.started = false;
            }
            return copy;
        }

        /// <summary>
        /// Points the fields that refer into the copied hierarchy at the copy's parts.
        /// </summary>
        internal virtual void Remap(Dictionary<object, object> map)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    if (value is Object && map.TryGetValue(value, out object twin))
                    {
                        field.SetValue(this, twin);
                    }
                    else if (value is UnityEventBase unityEvent)
                    {
                        field.SetValue(this, unityEvent.Copy(map));
                    }
                }
            }
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 eulerAngles { get; set; }
        public Transform parent => parentTransform;
        public int childCount => children.Count;

        public Vector3 position
        {
            // World position here is only the sum of the ancestors' local positions, so a parent's
            // scale and rotation have no effect; in Unity both change a child's world position.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform GetChild(int index) => children[index];

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // The angles just add up here and are never wrapped into 0 to 360, unlike Unity, where
            // eulerAngles reads back in that range after Rotate.
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            Detach();
            parentTransform = parent;
            if (parent == null)
            {
                Engine.roots.Add(gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }

        internal void Detach()
        {
            if (parentTransform == null)
            {
                Engine.roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
        }

        internal override void Remap(Dictionary<object, object> map)
        {
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }

    public class Behaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Setting enabled here only stores the flag and calls no OnEnable or OnDisable, unlike
        /// Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutine(routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
