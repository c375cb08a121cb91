// Stand-in for the Unity engine's objects and frame loop: not Unity, only what the game and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class CreateAssetMenu : Attribute { public string menuName; }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // Carried out at the end of the frame; a destroyed object then equals null.
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);
        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
    }

    public class ScriptableObject : Object { public static T CreateInstance<T>() where T : ScriptableObject, new() => new T(); }

    public class GameObject : Object
    {
        public Transform transform;
        public int layer;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable runs.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Awake waits for the next Frame here, whereas Unity calls it inside AddComponent on an
        /// active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            // As Unity's serializer does, no serialized UnityEvent or array is left null.
            foreach (FieldInfo f in typeof(T).GetFields(Engine.Members))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(component) == null)
                {
                    if (f.FieldType == typeof(UnityEvent)) f.SetValue(component, new UnityEvent());
                    if (f.FieldType.IsArray) f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
            }
            components.Add(component);
            Engine.fresh.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component { public Vector3 position; }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public record WaitForSeconds(float seconds);

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02, with exactly one FixedUpdate per Frame, unlike Unity, where deltaTime
        /// varies by frame and FixedUpdate may run several times or not at all.
        /// </summary>
        public const float deltaTime = 0.02f;
        public static float time { get; internal set; }
    }

    // The engine's part: scenes, frames, lifecycle methods called by name, coroutines, destroys.
    public static class Engine
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Component> fresh = new();
        internal static readonly List<Object> doomed = new();
        static readonly List<(MonoBehaviour owner, IEnumerator steps, float wakeAt)> routines = new();

        public static void NewScene()
        {
            objects.ForEach(Kill);
            objects.Clear(); fresh.Clear(); doomed.Clear(); routines.Clear(); Keyboard.Clear();
            Time.time = 0;
        }

        public static void Frame()
        {
            List<Component> started = fresh.ToList();
            fresh.Clear();
            // Awake and Start run here even on inactive objects, which Unity defers until the
            // object is first active.
            started.ForEach(c => Call(c, "Awake"));
            started.ForEach(c => Call(c, "Start"));
            Live().ForEach(c => Call(c, "FixedUpdate"));
            Keyboard.Raise();
            Live().ForEach(c => Call(c, "Update"));
            foreach (var r in routines.ToList())
            {
                // Coroutines keep running while their owner is inactive, whereas Unity stops them
                // when the object is deactivated.
                if (r.owner && Time.time < r.wakeAt) continue;
                routines.Remove(r);
                if (r.owner) Resume(r.owner, r.steps);
            }
            Gizmos.drawn.Clear();
            Live().ForEach(c => Call(c, "OnDrawGizmos"));
            doomed.ForEach(Kill);
            doomed.Clear();
            Time.time += Time.deltaTime;
        }

        // Sets serialized fields by name, the part a scene file plays.
        public static void Set(object target, params (string field, object value)[] fields)
        {
            foreach (var (field, value) in fields) target.GetType().GetField(field, Members).SetValue(target, value);
        }

        internal static List<Component> Live() => objects.Where(o => o && o.activeSelf).SelectMany(o => o.components).ToList();

        // Runs to the next yield; null waits a frame, WaitForSeconds that much game time.
        internal static void Resume(MonoBehaviour owner, IEnumerator steps)
        {
            if (steps.MoveNext()) routines.Add((owner, steps, Time.time + (steps.Current is WaitForSeconds w ? w.seconds : Time.deltaTime)));
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            (o as GameObject)?.components.ForEach(c => c.destroyed = true);
        }

        static void Call(Component c, string method)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, Members | BindingFlags.DeclaredOnly);
                if (m != null) { m.Invoke(c, null); return; }
            }
        }
    }
}
