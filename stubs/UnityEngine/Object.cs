// Plain stand-in for the Unity engine: objects, components, scripts and their coroutines.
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
        internal bool Destroyed;

        // A destroyed object compares equal to null and is false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Destroyed, bNull = b is null || b.Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        /// <summary>
        /// Unlike Unity, whose Equals also treats a destroyed object as equal to null, this
        /// override compares references only. Only the == operator above gives the null-like result
        /// here.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static GameObject Instantiate(GameObject original) { return Host.Copy(original, original.transform.position, null); }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Host.Copy(original, position, parent);
        }

        /// <summary>
        /// The cast means only a GameObject can be passed here, and a component throws
        /// InvalidCastException. Unity's Destroy instead removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) { Host.Destroy((GameObject)obj, t); }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool InScene;
        private bool _activeSelf = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.Created(this);
        }

        public Transform transform { get { return (Transform)Components[0]; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            _activeSelf = value;
            Host.Refresh(this);
        }

        public T GetComponent<T>() { return Components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Adding a component sends no Awake or OnEnable here, unlike Unity, which calls them at
        /// once on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        public bool CompareTag(string value) { return tag == value; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string value) { return gameObject.CompareTag(value); }
    }

    public sealed class Transform : Component
    {
        public Vector3 position;
        internal readonly List<Transform> Children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform value)
        {
            if (parent != null)
                parent.Children.Remove(this);
            parent = value;
            if (value != null)
                value.Children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this sends neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool Live, Started;

        // Unity's messages (Start, Update, OnEnable, ...) are found by name; an exception is logged
        // and the frame goes on, as in Unity.
        internal void Send(string message, params object[] args)
        {
            var key = (GetType(), message);
            if (!Messages.TryGetValue(key, out var method))
                Messages[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Host.Routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour Owner;
        private readonly IEnumerator _routine;
        private object _wait;
        private float _until;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        internal bool Ready()
        {
            if (_wait is WaitUntil until)
                return until.Predicate();
            // A yielded Coroutine or nested IEnumerator counts as ready at once here, unlike
            // Unity, which waits for it to finish.
            return !(_wait is WaitForSeconds) || Time.time >= _until;
        }

        internal void Step()
        {
            if (!_routine.MoveNext())
            {
                Done = true;
                return;
            }
            _wait = _routine.Current;
            if (_wait is WaitForSeconds seconds)
                _until = Time.time + seconds.Seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> Predicate;
        public WaitUntil(Func<bool> predicate) { Predicate = predicate; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
