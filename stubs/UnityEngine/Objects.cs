// Stand-in for the Unity engine (not Unity's code): the object model of a scene, with Unity's null
// test, components, the active flags and the transform hierarchy. The life cycle is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every scene object. A destroyed object compares equal to null, as in the engine.
    /// </summary>
    public class Object
    {
        internal string _name = "";
        internal bool _destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed;
            bool bNull = b is null || b._destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original);
        }
    }

    /// <summary>
    /// A scene object: a name, an active flag, a transform and its components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _prefab;
        public readonly Transform transform;

        public GameObject(string name = "GameObject")
        {
            _name = name;
            transform = new Transform();
            transform.gameObject = this;
            _components.Add(transform);
            Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && !_destroyed && (transform._parent is null || transform._parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool wasLive = Engine.IsLive(this);
            _activeSelf = value;
            Engine.LiveChanged(this, wasLive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Engine.InitSerializedLists(c);
            _components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (!c._destroyed && c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return _components.Where(c => !c._destroyed).OfType<T>().ToArray();
        }

        /// <summary>
        /// "A/B/C" walks from a root object; a plain name finds any active object with that name.
        /// </summary>
        public static GameObject Find(string path)
        {
            return Engine.Find(path);
        }

        /// <summary>
        /// Calls the method of that name, whatever its access, on every component of the object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            Engine.SendMessage(this, methodName, value);
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal bool _awoken;
        internal bool _started;
        internal bool _enableCalled;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// A component that can be turned off; a disabled one gets no Update.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    /// <summary>
    /// The base of the game's scripts; the engine calls their messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

    }

    /// <summary>
    /// A running coroutine.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal float _resumeAt;
        internal bool _done;
    }

    /// <summary>
    /// Position in a plain hierarchy: the world position is the parent's plus the local one.
    /// </summary>
    public sealed class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            get { return _parent is null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent is null ? value : value - _parent.position; }
        }

        public int childCount { get { return _children.Count; } }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>
        /// Keeps the world position, and calls OnEnable or OnDisable when the move changes whether
        /// the object is active in the hierarchy.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool wasLive = Engine.IsLive(gameObject);
            if (!(_parent is null))
            {
                _parent._children.Remove(this);
            }
            _parent = newParent;
            if (!(newParent is null))
            {
                newParent._children.Add(this);
                gameObject._prefab = newParent.gameObject._prefab;
            }
            position = world;
            Engine.LiveChanged(gameObject, wasLive);
        }

        public Transform Find(string childName)
        {
            return _children.FirstOrDefault(c => c.name == childName);
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// Marks a private field that the scene file fills.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
