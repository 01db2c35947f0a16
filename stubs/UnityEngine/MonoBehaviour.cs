// Stand-in for UnityEngine.MonoBehaviour (Unity engine): script base; the engine messages (Awake, Update, ...) are found by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> s_invokes = new List<(MonoBehaviour, string, float)>();

        internal bool m_awoken;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.Stop();
        }

        public void StopAllCoroutines()
        {
            Coroutine.StopAll(this);
        }

        public void Invoke(string methodName, float time)
        {
            s_invokes.Add((this, methodName, Time.time + time));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal static void RunInvokes()
        {
            float now = Time.time;
            var due = s_invokes.FindAll(i => i.time <= now);
            s_invokes.RemoveAll(i => i.time <= now);
            foreach (var invoke in due)
            {
                if (!invoke.owner.m_destroyed)
                    invoke.owner.Call(invoke.method);
            }
        }

        // Calls the named method if this script's class has one (taking args, or nothing), as Unity sends its messages;
        // an exception is logged and the engine carries on.
        internal object Call(string method, params object[] args)
        {
            MethodInfo found = FindMethod(GetType(), method, args.Length);
            if (found == null)
                return null;
            try
            {
                return found.Invoke(this, found.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found))
                return found;
            found = FindDeclared(type, name, argCount);
            if (found == null && argCount > 0)
                found = FindDeclared(type, name, 0);
            s_methods[key] = found;
            return found;
        }

        static MethodInfo FindDeclared(Type type, string name, int argCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount)
                        return m;
                }
            }
            return null;
        }
    }
}
