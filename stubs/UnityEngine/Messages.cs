// Stand-in for Unity's message dispatch: finds script methods by name (public or private) and calls them safely.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method with that name and that many parameters (0 or 1), or null.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            (Type, string, int) key = (type, name, parameterCount);
            MethodInfo found;
            lock (cache)
            {
                if (cache.TryGetValue(key, out found))
                {
                    return found;
                }
            }
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            lock (cache)
            {
                cache[key] = found;
            }
            return found;
        }

        // Calls a parameterless message; exceptions are reported. Returns what the method returned.
        internal static object Call(object target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 0);
            if (m == null)
            {
                return null;
            }
            return Invoke(m, target, null);
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.Report(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
            return null;
        }

        // Calls methodName on one script with an optional argument (SendMessage rules). True if a method was found.
        internal static bool SendTo(object target, string methodName, object value)
        {
            Type type = target.GetType();
            MethodInfo one = FindMethod(type, methodName, 1);
            MethodInfo none = FindMethod(type, methodName, 0);
            if (one != null && (value != null || none == null))
            {
                Type p = one.GetParameters()[0].ParameterType;
                object arg = value;
                if (arg == null)
                {
                    arg = p.IsValueType ? Activator.CreateInstance(p) : null;
                }
                else if (!p.IsInstanceOfType(arg))
                {
                    try
                    {
                        arg = Convert.ChangeType(arg, p);
                    }
                    catch (Exception)
                    {
                        if (none == null)
                        {
                            Debug.LogError("Failed to call function " + methodName + " of class " + type.Name + ": wrong argument type");
                            return true;
                        }
                        Invoke(none, target, null);
                        return true;
                    }
                }
                Invoke(one, target, new object[] { arg });
                return true;
            }
            if (none != null)
            {
                object result = Invoke(none, target, null);
                MonoBehaviour mb = target as MonoBehaviour;
                if (result is System.Collections.IEnumerator && mb != null && mb.gameObject != null && mb.gameObject.activeInHierarchy)
                {
                    mb.StartCoroutine((System.Collections.IEnumerator)result);
                }
                return true;
            }
            return false;
        }

        // SendMessage on every script of the object.
        internal static bool Send(GameObject go, string methodName, object value)
        {
            bool received = false;
            foreach (Component c in new List<Component>(go.components))
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    received |= SendTo(c, methodName, value);
                }
            }
            return received;
        }
    }

    internal static class TypeFinder
    {
        private static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();

        // A type by full name ("A.B", nested as "Outer.Inner" or "Outer+Inner") or short name, from any loaded assembly.
        internal static Type Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Type found;
            lock (cache)
            {
                if (cache.TryGetValue(name, out found))
                {
                    return found;
                }
            }
            found = Search(name);
            if (found == null)
            {
                LoadReferencedAssemblies();
                found = Search(name);
            }
            if (found != null)
            {
                lock (cache)
                {
                    cache[name] = found;
                }
            }
            return found;
        }

        private static Type Search(string name)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            List<string> candidates = new List<string>();
            candidates.Add(name);
            string plus = name;
            int dot;
            while ((dot = plus.LastIndexOf('.')) > 0)
            {
                plus = plus.Substring(0, dot) + "+" + plus.Substring(dot + 1);
                candidates.Add(plus);
            }
            candidates.Add("UnityEngine." + name);
            candidates.Add("UnityEngine.UI." + name);
            foreach (string candidate in candidates)
            {
                foreach (Assembly a in assemblies)
                {
                    Type t = a.GetType(candidate, false);
                    if (t != null)
                    {
                        return t;
                    }
                }
            }
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && t.Name == name)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        private static void LoadReferencedAssemblies()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry == null)
            {
                return;
            }
            foreach (AssemblyName n in entry.GetReferencedAssemblies())
            {
                try
                {
                    Assembly.Load(n);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
