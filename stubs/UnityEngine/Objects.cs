// Stand-in for Unity (UnityEngine): objects, components, behaviours and the transform hierarchy.
// Unity can't be had here, so this is a plain replacement written for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Set when Destroy takes effect at the end of a frame; the object then compares equal to null.</summary>
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>Clones a whole object with its children and components, at the original's world pose.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Casts the original to GameObject, so passing a component throws an
            // InvalidCastException here, unlike Unity, which clones that component's whole object
            // and returns the matching component of the copy.
            return (T)(Object)Engine.Clone((GameObject)(Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Clone((GameObject)(Object)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        /// <summary>Takes effect at once.</summary>
        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            // Only components are searched, so asking for GameObject finds nothing here, unlike
            // Unity, which also returns active game objects.
            foreach (Component c in Engine.components.ToArray())
            {
                if (c is T t && !c.destroyed && c.gameObject.activeInHierarchy)
                    found.Add(t);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        string _name;
        /// <summary>
        /// A plain field, so any string is accepted here, unlike Unity, which throws when the tag
        /// is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            _name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public override string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Transform transform { get; private set; }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            // Matches whole names only, so a path of parent and child names joined by a slash
            // finds nothing here, unlike Unity.
            foreach (GameObject o in Engine.objects.ToArray())
            {
                if (o.name == name && !o.destroyed && o.activeInHierarchy)
                    return o;
            }
            return null;
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            List<MonoBehaviour> live = Engine.LiveBehaviours(this);
            active = value;
            Engine.SwitchedOff(live);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            // Required components are not added here, unlike Unity, which also adds each type
            // named by RequireComponent on the class.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
            c.Added();
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                    found.Add(t);
            }
            return found.ToArray();
        }

        /// <summary>This object's component, else the first in its active children, depth first.</summary>
        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy)
                return null;
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Calls the method of that name, whatever its access, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && Engine.FindMethod(c.GetType(), methodName) != null)
                {
                    received = true;
                    Engine.Send(c, methodName, value);
                }
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// Only the getter is overridden, so setting a component's name writes the base property
        /// and leaves the object's name unchanged, unlike Unity, which renames the game object.
        /// </summary>
        public override string name
        {
            get { return gameObject.name; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return gameObject.GetComponentInChildren<T>();
        }

        /// <summary>Called once when the component is added to its object.</summary>
        internal virtual void Added()
        {
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                List<MonoBehaviour> live = Engine.LiveBehaviours(gameObject);
                _enabled = value;
                Engine.SwitchedOff(live);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal List<Routine> routines = new List<Routine>();

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>Starts the IEnumerator method of that name; it runs to its first yield at once.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator steps = (IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null);
            Routine routine = new Routine(steps);
            routines.Add(routine);
            routine.Step();
            return new Coroutine();
        }
    }

    public sealed class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A running coroutine: it goes on after the frame's Updates once its wait is over.</summary>
    internal class Routine
    {
        readonly IEnumerator steps;
        internal float resumeAt;
        internal int lastFrame;
        internal bool done;

        internal Routine(IEnumerator steps)
        {
            this.steps = steps;
        }

        internal void Step()
        {
            lastFrame = Engine.frame;
            if (!steps.MoveNext())
            {
                done = true;
                return;
            }
            WaitForSeconds wait = steps.Current as WaitForSeconds;
            resumeAt = wait != null ? Time.time + wait.seconds : 0;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        /// <summary>
        /// Internal here, while Unity's localRotation is public.
        /// </summary>
        internal Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 position
        {
            // There is no scale in this stub, so world positions use only the parents' rotation
            // and position, unlike Unity, which also applies their scale.
            get { return _parent == null ? _localPosition : _parent.rotation * _localPosition + _parent.position; }
            set { _localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (!(_parent is null))
                    _parent.children.Remove(this);
                _parent = value;
                if (!(value is null))
                    value.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self)
                _localRotation = Quaternion.Normalize(_localRotation * turn);
            else
                rotation = Quaternion.Normalize(turn * rotation);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = Quaternion.Normalize(turn * rotation);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
