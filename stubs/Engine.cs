// Stand-in for the Unity engine: the frame loop, messages, coroutines, Invoke, activation, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int suspended;

        public static IReadOnlyList<GameObject> Roots => roots;
        internal static bool buildingAsset;

        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
                DestroyNow(root);
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            suspended = 0;
            buildingAsset = false;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.EndFrame();
            SceneManager.Reset();
            Resources.Reset();
            Application.QuitRequested = false;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Behaviour[] all = behaviours.ToArray();
            foreach (Behaviour b in all.Where(b => b.live && !b.started).ToArray())
                if (b.live)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine && b is MonoBehaviour mono)
                        mono.StartCoroutine(routine);
                }
            // FixedUpdate is sent exactly once per Frame whatever deltaTime is. Unity instead runs
            // it on a fixed timestep, zero or several times per frame.
            foreach (Behaviour b in all)
                if (b.live)
                    Send(b, "FixedUpdate");
            foreach (Behaviour b in all)
                if (b.live && b.started)
                {
                    Send(b, "Update");
                    b.Tick();
                }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.Ready())
                    Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var call in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToArray())
            {
                invokes.Remove(call);
                if (call.owner)
                    Send(call.owner, call.method);
            }
            FlushDestroy();
            SceneManager.Update();
            Input.EndFrame();
        }

        public static void Broadcast(string message, params object[] args)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.live)
                    Send(b, message, args);
        }

        internal static object Send(Object target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message, args.Length), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[(type, message, args.Length)] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.resumeFrame = Time.frameCount + 1;
            if (c.wait is WaitForSeconds seconds)
                c.resumeTime = Time.time + seconds.seconds;
            else if (c.wait is IEnumerator nested)
                c.wait = StartCoroutine(c.owner, nested);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner)
                    c.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add((owner, method, Time.time + time));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);
        }

        internal static void Awaken(GameObject go)
        {
            if (suspended > 0 || go.isAsset || !go.activeInHierarchy)
                return;
            foreach (Component component in go.components.ToArray())
                if (component is Behaviour b && !b.destroyed)
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    if (b.enabled && !b.live && go.activeInHierarchy)
                    {
                        b.live = true;
                        Send(b, "OnEnable");
                    }
                }
            foreach (Transform child in go.transform.children.ToArray())
                Awaken(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
                if (component is Behaviour b && b.live)
                {
                    b.live = false;
                    if (b is MonoBehaviour mono)
                        StopCoroutines(mono);
                    Send(b, "OnDisable");
                }
            foreach (Transform child in go.transform.children.ToArray())
                Deactivate(child.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !pendingDestroy.Contains(obj))
                pendingDestroy.Add(obj);
        }

        internal static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (obj is GameObject go)
                    DestroyNow(go);
                else if (obj is Component component && component)
                {
                    if (component is Behaviour b && b.live)
                    {
                        b.live = false;
                        Send(b, "OnDisable");
                    }
                    Forget(component);
                    component.gameObject.components.Remove(component);
                }
            }
        }

        /// <summary>
        /// Only OnDisable is sent here; this stub never sends OnDestroy. Unity sends OnDestroy to
        /// scripts on destroyed objects that were active.
        /// </summary>
        internal static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            if (go.activeInHierarchy)
                Deactivate(go);
            go.transform.SetParent(null, false);
            roots.Remove(go);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components)
                Forget(component);
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        static void Forget(Component component)
        {
            component.destroyed = true;
            if (component is Behaviour b)
                behaviours.Remove(b);
            if (component is MonoBehaviour mono)
                StopCoroutines(mono);
        }

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool asset = buildingAsset;
            buildingAsset = false;
            suspended++;
            GameObject copy = CloneHierarchy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, pair.Value, map);
            suspended--;
            buildingAsset = asset;
            Awaken(copy);
            return (Object)map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect)
                ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            foreach (Component component in source.components)
                if (!(component is Transform))
                {
                    Component added = copy.AddComponent(component.GetType());
                    map[component] = added;
                    if (component is Behaviour b)
                        ((Behaviour)added).enabled = b.enabled;
                }
            foreach (Transform child in source.transform.children)
                CloneHierarchy(child.gameObject, copy.transform, map);
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type type, bool serializedOnly)
        {
            Stack<Type> chain = new Stack<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                chain.Push(t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!serializedOnly || IsSerialized(f))
                        yield return f;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                && IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsArray)
                return IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsDefined(typeof(SerializableAttribute)) && !t.IsGenericTypeDefinition && t != typeof(DateTime) && t != typeof(TimeSpan));
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            foreach (FieldInfo f in Fields(from.GetType(), !engineType))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                case string _:
                    return value;
                case Object obj:
                    return map.TryGetValue(obj, out object mapped) ? mapped : obj;
                case Delegate d:
                    return Delegate.Combine(d.GetInvocationList().Select(part => part.Target is Object target && map.TryGetValue(target, out object newTarget)
                        ? Delegate.CreateDelegate(part.GetType(), newTarget, part.Method) : part).ToArray());
                case UnityEventBase e:
                    return e.Copy(d => (Delegate)CopyValue(d, map));
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list:
                    IList newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                        newList.Add(CopyValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute)))
                return value;
            object copy = RuntimeHelpers.GetUninitializedObject(type);
            map[value] = copy;
            CopyFields(value, copy, map);
            return copy;
        }

        public static void FillSerialized(object target, int depth = 0)
        {
            if (depth > 7)
                return;
            foreach (FieldInfo f in Fields(target.GetType(), true))
            {
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(f.FieldType))
                    continue;
                Type t = f.FieldType;
                object value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                    : t.IsClass && t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : null;
                if (value != null && !(value is string) && !(value is IEnumerable) && !(value is UnityEventBase))
                    FillSerialized(value, depth + 1);
                f.SetValue(target, value);
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal bool done;
        internal int resumeFrame;
        internal float resumeTime;

        internal bool Ready()
        {
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return false;
            }
            switch (wait)
            {
                case WaitForSeconds _:
                    return Time.time >= resumeTime;
                case Coroutine other:
                    return other.done;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return Time.frameCount >= resumeFrame;
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
