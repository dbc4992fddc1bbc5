// Stand-in for Unity (UnityEngine): the engine's frame loop, levels, messages and cloning.
// Unity can't be had here, so this is a plain replacement written for this project; the example
// registers its levels here and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The code that builds each level, by its number, for Application.LoadLevel.</summary>
        public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static int frame;
        internal static int pendingLevel = -1;
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Starts afresh: the engine's global state as at launch, then the level built.</summary>
        public static void Start(int level)
        {
            Clear();
            Time.Reset();
            Input.Reset();
            QualitySettings.Reset();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Application.targetFrameRate = 60;
            Build(level);
        }

        /// <summary>One frame: Awake, Start, physics, Update, coroutines, camera renders, then the end of the frame.</summary>
        public static void Step()
        {
            frame++;
            // Time moves by exactly one frame's length at the target rate, so every frame lasts
            // 1/60 s at the default of 60; Unity's time follows the real clock.
            Time.Advance(1f / Application.targetFrameRate);
            // Awake runs only here, at the start of the next step and in the same step as Start,
            // and OnEnable is never sent. Unity calls Awake and then OnEnable as soon as an active
            // object is created or loaded, before other code goes on, so a freshly cloned or built
            // object is not yet awoken here.
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.awoken && !b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // Physics moves on once per frame by the whole frame time, and neither FixedUpdate nor
            // LateUpdate is ever sent. Unity steps physics on a fixed interval, zero or more times
            // a frame, sends FixedUpdate before each of those steps, and sends LateUpdate after
            // Update.
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Live(b))
                    Send(b, "Update");
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                foreach (Routine r in b.routines.ToArray())
                {
                    if (!r.done && r.lastFrame < frame && Time.time >= r.resumeAt - 1e-4f && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        try
                        {
                            r.Step();
                        }
                        catch (Exception e)
                        {
                            Debug.LogError(e);
                            r.done = true;
                        }
                    }
                }
                b.routines.RemoveAll(r => r.done);
            }
            foreach (Camera camera in FindObjects<Camera>())
            {
                if (!Live(camera))
                    continue;
                foreach (string message in new[] { "OnPreRender", "OnPostRender" })
                {
                    foreach (Component c in camera.gameObject.components.ToArray())
                    {
                        if (c is MonoBehaviour b && Live(b))
                            Send(b, message);
                    }
                }
            }
            foreach (Object o in doomed.ToArray())
                DestroyNow(o);
            doomed.Clear();
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                Clear();
                Build(level);
            }
            Input.EndFrame();
        }

        static void Build(int level)
        {
            pendingLevel = -1;
            Application.loadedLevel = level;
            RenderSettings.Reset();
            Action build;
            if (levels.TryGetValue(level, out build))
                build();
        }

        /// <summary>Every object goes, as when a level is unloaded.</summary>
        static void Clear()
        {
            foreach (GameObject o in objects.ToArray())
            {
                if (o.transform.parent is null)
                    DestroyNow(o);
            }
            objects.Clear();
            components.Clear();
            doomed.Clear();
            Physics.Clear();
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in components)
            {
                if (c is MonoBehaviour b)
                    list.Add(b);
            }
            return list;
        }

        internal static List<T> FindObjects<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                    list.Add(t);
            }
            return list;
        }

        internal static bool Live(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>The behaviours below root that are running now, before something is switched off.</summary>
        internal static List<MonoBehaviour> LiveBehaviours(GameObject root)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in components)
            {
                if (c is MonoBehaviour b && b.awoken && Live(b) && IsUnder(b.transform, root.transform))
                    list.Add(b);
            }
            return list;
        }

        /// <summary>OnDisable for each of these that no longer runs; an object switched off ends its coroutines.</summary>
        internal static void SwitchedOff(List<MonoBehaviour> wereLive)
        {
            foreach (MonoBehaviour b in wereLive)
            {
                if (Live(b))
                    continue;
                if (!b.gameObject.activeInHierarchy || b.destroyed)
                    b.routines.Clear();
                Send(b, "OnDisable");
            }
        }

        static bool IsUnder(Transform t, Transform root)
        {
            for (; !(t is null); t = t.parent)
            {
                if (ReferenceEquals(t, root))
                    return true;
            }
            return false;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message method if the component has one; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Send(Component target, string name, object value = null)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Destroy(Object o)
        {
            if (!(o is null) && !doomed.Contains(o))
                doomed.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                List<MonoBehaviour> live = LiveBehaviours(go);
                List<MonoBehaviour> awoken = Behaviours().FindAll(m => m.awoken && IsUnder(m.transform, go.transform));
                MarkDestroyed(go);
                SwitchedOff(live);
                awoken.ForEach(m => Send(m, "OnDestroy"));
                go.transform.parent = null;
                return;
            }
            Component component = (Component)o;
            List<MonoBehaviour> wasLive = component is MonoBehaviour b && b.awoken && Live(b) ? new List<MonoBehaviour> { b } : new List<MonoBehaviour>();
            component.destroyed = true;
            component.gameObject.components.Remove(component);
            components.Remove(component);
            SwitchedOff(wasLive);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform)
                MarkDestroyed(child.gameObject);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                components.Remove(c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>
        /// Copies an object with its children and components. Every reference to the original or one of
        /// its parts points at the copy's counterpart. Behaviours of the game keep their public and
        /// [SerializeField] fields only, as Unity's serialisation does.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(original, map);
            root.name = original.name + "(Clone)";
            root.transform.position = original.transform.position;
            root.transform.rotation = original.transform.rotation;
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            }
            return root;
        }

        static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.active = original.active;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.ToArray())
            {
                if (!(c is Transform))
                    map[c] = copy.AddComponent(c.GetType());
            }
            foreach (Transform child in original.transform)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            Assembly engine = typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsNotSerialized || (t.Assembly != engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))))
                        continue;
                    // A value that is not an engine object, an array or a List is set on the copy
                    // as it stands, so an instance of a plain class ends up shared with the
                    // original, and fields of types that Unity can't serialise, such as
                    // dictionaries, are copied too. Unity gives the copy its own instance of a
                    // serialisable class and leaves fields it can't serialise at their defaults.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value is Object && map.TryGetValue(value, out mapped))
                return mapped;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
