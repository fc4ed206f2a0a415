// Stand-in for the Unity engine (not Unity's code): the scene's life cycle and frame loop. The host
// (example/) builds the objects, calls StartScene once and then Frame for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the messages a loaded scene gets: Awake and OnEnable as objects become active, Start
    /// before the first Update, then per frame Update, coroutines, tickers and LateUpdate.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly 1/30 s in this stub, so Time.deltaTime is always this value,
        /// unlike Unity, where it follows the real time between frames.
        /// </summary>
        public const float FrameSeconds = 1f / 30f;
        static List<GameObject> _objects = new List<GameObject>();
        static List<Coroutine> _coroutines = new List<Coroutine>();
        static List<Func<bool>> _tickers = new List<Func<bool>>();
        static Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();
        static bool _sceneStarted;
        static List<Object> _pendingDestroy = new List<Object>();

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
        }

        /// <summary>
        /// Keeps the object and its children out of the scene: no messages reach them, and they
        /// serve as the original for Instantiate.
        /// </summary>
        public static void MakePrefab(GameObject go)
        {
            go._prefab = true;
            foreach (Transform child in go.transform)
            {
                MakePrefab(child.gameObject);
            }
        }

        internal static bool IsLive(GameObject go)
        {
            return _sceneStarted && !go._prefab && go.activeInHierarchy;
        }

        /// <summary>
        /// Awake and OnEnable for each active object in creation order, then Start for all.
        /// </summary>
        public static void StartScene()
        {
            _sceneStarted = true;
            foreach (GameObject go in _objects.ToList())
            {
                if (IsLive(go))
                {
                    foreach (Component c in go._components.ToList())
                    {
                        Wake(c);
                    }
                }
            }
            RunStarts();
        }

        internal static void ComponentAdded(Component c)
        {
            if (IsLive(c.gameObject))
            {
                Wake(c);
            }
        }

        static void Wake(Component c)
        {
            if (c._destroyed || !IsLive(c.gameObject))
            {
                return;
            }
            if (!c._awoken)
            {
                c._awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b._enabled && !c._enableCalled && IsLive(c.gameObject))
            {
                c._enableCalled = true;
                Call(c, "OnEnable");
            }
        }

        static void Sleep(Component c)
        {
            if (c._enableCalled)
            {
                c._enableCalled = false;
                Call(c, "OnDisable");
            }
        }

        /// <summary>
        /// Called after an active flag or a parent changed; wakes or puts to sleep the subtree.
        /// </summary>
        internal static void LiveChanged(GameObject go, bool wasLive)
        {
            bool live = IsLive(go);
            if (live && !wasLive)
            {
                WakeTree(go);
            }
            else if (wasLive && !live)
            {
                SleepTree(go);
            }
        }

        static void WakeTree(GameObject go)
        {
            foreach (Component c in go._components.ToList())
            {
                Wake(c);
            }
            foreach (Transform child in go.transform)
            {
                if (IsLive(child.gameObject))
                {
                    WakeTree(child.gameObject);
                }
            }
        }

        static void SleepTree(GameObject go)
        {
            foreach (Component c in go._components.ToList())
            {
                Sleep(c);
            }
            foreach (Transform child in go.transform)
            {
                SleepTree(child.gameObject);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b._awoken)
            {
                return;
            }
            if (b._enabled)
            {
                Wake(b);
            }
            else
            {
                Sleep(b);
            }
        }

        /// <summary>
        /// Null public or [SerializeField] List fields start as empty lists, as after loading a scene.
        /// </summary>
        internal static void InitSerializedLists(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.FieldType.IsGenericType
                    && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        /// <summary>
        /// As in the engine, the object goes at the end of the frame (or of the host's command),
        /// so the handlers still running on it this frame can finish.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj && !_pendingDestroy.Contains(obj))
            {
                _pendingDestroy.Add(obj);
            }
        }

        public static void FlushDestroyed()
        {
            foreach (Object obj in _pendingDestroy.ToList())
            {
                DestroyNow(obj);
            }
            _pendingDestroy.Clear();
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (IsLive(go))
                {
                    SleepTree(go);
                }
                go.transform._parent?._children.Remove(go.transform);
                go.transform._parent = null;
                // No OnDestroy is sent to the removed object or its descendants, only OnDisable
                // when it was live, unlike Unity, which calls OnDestroy on their components.
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                // A destroyed component gets OnDisable here but never OnDestroy, unlike Unity,
                // which sends OnDestroy to a destroyed component that had been active.
                Sleep(c);
                c._destroyed = true;
                c.gameObject._components.Remove(c);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            _objects.Remove(go);
            foreach (Component c in go._components)
            {
                c._destroyed = true;
            }
            foreach (Transform child in go.transform._children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>
        /// Runs one frame of 1/30 s.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = FrameSeconds;
            Time.time += FrameSeconds;
            RunStarts();
            Each("Update");
            foreach (Coroutine co in _coroutines.ToList())
            {
                if (!co._done && Time.time >= co._resumeAt - 0.0001f)
                {
                    Step(co);
                }
            }
            _coroutines.RemoveAll(co => co._done);
            foreach (Func<bool> ticker in _tickers.ToList())
            {
                if (!ticker())
                {
                    _tickers.Remove(ticker);
                }
            }
            Each("LateUpdate");
            Input.EndFrame();
            FlushDestroyed();
        }

        static void RunStarts()
        {
            foreach (Component c in LiveBehaviours())
            {
                if (!c._started)
                {
                    c._started = true;
                    Call(c, "Start");
                }
            }
        }

        static List<Component> LiveBehaviours()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in _objects.ToList())
            {
                if (IsLive(go))
                {
                    list.AddRange(go._components.Where(c => c is Behaviour b && b._enabled && c._awoken));
                }
            }
            return list;
        }

        static void Each(string message)
        {
            foreach (Component c in LiveBehaviours())
            {
                if (c._started && !c._destroyed && IsLive(c.gameObject) && ((Behaviour)c)._enabled)
                {
                    Call(c, message);
                }
            }
        }

        /// <summary>
        /// Adds work done once a frame until it returns false (tweens, MEC, animation events).
        /// </summary>
        public static void AddTicker(Func<bool> ticker)
        {
            _tickers.Add(ticker);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { _owner = owner, _routine = routine };
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            if (!co._owner || !IsLive(co._owner.gameObject) || !co._routine.MoveNext())
            {
                co._done = true;
                return;
            }
            WaitForSeconds wait = co._routine.Current as WaitForSeconds;
            // Only WaitForSeconds sets a delay; any other yielded value, including a Coroutine or
            // a nested IEnumerator, waits one frame in this stub, unlike Unity, where yielding a
            // Coroutine waits for it to finish and a yielded IEnumerator runs as a nested
            // coroutine.
            co._resumeAt = Time.time + (wait != null ? wait._seconds : FrameSeconds);
        }

        /// <summary>
        /// Calls every method of that name on the component's type and its bases, public or not.
        /// </summary>
        /// <remarks>
        /// As in the engine, an exception is logged and the other components still run.
        /// </remarks>
        internal static void Call(Component c, string name, object arg = null, bool withArg = false)
        {
            foreach (MethodInfo m in Methods(c.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0 || (ps.Length == 1 && withArg))
                {
                    try
                    {
                        m.Invoke(c, ps.Length == 0 ? null : new[] { arg });
                    }
                    catch (TargetInvocationException e)
                    {
                        Console.WriteLine("exception: " + e.InnerException.GetType().Name + " in " + c.GetType().Name + "." + name + ": " + e.InnerException.Message);
                    }
                    return;
                }
            }
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!_methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                {
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && !m.IsGenericMethod && m.GetParameters().Length <= 1));
                }
                found = list.OrderByDescending(m => m.GetParameters().Length).ToArray();
                _methods[(type, name)] = found;
            }
            return found;
        }

        internal static void SendMessage(GameObject go, string name, object arg)
        {
            bool received = false;
            foreach (Component c in go._components.ToList())
            {
                if (Methods(c.GetType(), name).Length > 0)
                {
                    received = true;
                    Call(c, name, arg, true);
                }
            }
            if (!received)
            {
                // A missing receiver only gives a plain log line here, unlike Unity's default
                // SendMessage, which logs an error.
                Debug.Log("SendMessage " + name + " has no receiver on " + go.name);
            }
        }

        internal static GameObject Find(string path)
        {
            // The leading slash is trimmed, so "/A" matches any active object named A, unlike
            // Unity, where a leading slash limits the search to root objects.
            string[] parts = path.Trim('/').Split('/');
            if (parts.Length == 1)
            {
                return _objects.FirstOrDefault(g => IsLive(g) && g.name == path);
            }
            GameObject cur = _objects.FirstOrDefault(g => !g._prefab && g.transform._parent is null && g.name == parts[0]);
            for (int i = 1; i < parts.Length && cur; i++)
            {
                Transform t = cur.transform.Find(parts[i]);
                cur = t ? t.gameObject : null;
            }
            return cur && cur.activeInHierarchy ? cur : null;
        }

        public static IEnumerable<GameObject> Roots()
        {
            return _objects.Where(g => !g._prefab && g.transform._parent is null).ToList();
        }

        /// <summary>
        /// Clones the original's whole hierarchy and its components' fields. References into the
        /// original hierarchy, also inside arrays, lists, serializable classes and delegates, point
        /// to the clone's copies.
        /// </summary>
        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, from.GetType(), map);
                    if (from is Behaviour fromBehaviour)
                    {
                        ((Behaviour)pair.Value)._enabled = fromBehaviour._enabled;
                    }
                }
            }
            LiveChanged(clone, false);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone._activeSelf = source._activeSelf;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source._components)
            {
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.gameObject = clone;
                    clone._components.Add(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in source.transform._children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform._parent = clone.transform;
                clone.transform._children.Add(childClone.transform);
            }
            return clone;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(type))
            {
                if (!f.IsInitOnly)
                {
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            if (value is Delegate d)
            {
                return Delegate.Combine(d.GetInvocationList().Select(part =>
                    part.Target != null && map.TryGetValue(part.Target, out object target)
                        ? Delegate.CreateDelegate(part.GetType(), target, part.Method)
                        : part).ToArray());
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                for (Type t = value.GetType(); t != null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(copy, Remap(f.GetValue(value), map));
                    }
                }
                return copy;
            }
            return value;
        }
    }
}
