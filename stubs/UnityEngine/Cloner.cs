// Stand-in for Unity's Instantiate: a copy made by Unity's serialisation rules, with in-tree references remapped.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private class RefComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b)
            {
                return ReferenceEquals(a, b);
            }

            public int GetHashCode(Object o)
            {
                return RuntimeHelpers.GetHashCode(o);
            }
        }

        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, bool placed, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null)
            {
                sourceGo = sourceComponent.gameObject;
            }
            if (sourceGo == null)
            {
                return CloneAsset(original);
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefComparer());
            GameObject copy = BuildTree(sourceGo, map);
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform))
                {
                    CopyFields(from, pair.Value, map);
                    FillDefaults(pair.Value);
                }
            }
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    ((Object)pair.Value).OnCloned(pair.Key, map);
                }
            }
            copy.name = sourceGo.name + "(Clone)";

            Transform ct = copy.transform;
            Transform st = sourceGo.transform;
            if (parent != null)
            {
                ct.parentValue = parent;
                parent.children.Add(ct);
                if (worldStays && !placed)
                {
                    ct.position = st.position;
                    ct.rotation = st.rotation;
                }
            }
            else if (st.parent != null)
            {
                ct.localPosition = st.position;
                ct.localRotation = st.rotation;
                ct.localScale = st.lossyScale;
            }
            if (placed)
            {
                ct.position = position;
                ct.rotation = rotation;
            }

            bool live = parent == null || parent.gameObject.live;
            if (live)
            {
                Engine.MakeLive(copy);
            }
            if (sourceComponent != null)
            {
                return (Object)map[sourceComponent];
            }
            return copy;
        }

        // New GameObjects and fresh component instances (field initialisers run) for the whole subtree.
        private static GameObject BuildTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocalFrom(source.transform);
            RectTransform sr = (RectTransform)source.transform;
            RectTransform cr = (RectTransform)copy.transform;
            cr.anchorMin = sr.anchorMin;
            cr.anchorMax = sr.anchorMax;
            cr.pivot = sr.pivot;
            cr.sizeDelta = sr.sizeDelta;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AttachComponent(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children)
            {
                if (child.gameObject.destroyed)
                {
                    continue;
                }
                GameObject childCopy = BuildTree(child.gameObject, map);
                childCopy.transform.parentValue = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        // ScriptableObjects and other assets: a new instance with the serialised fields copied.
        private static Object CloneAsset(Object original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefComparer());
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            map[original] = copy;
            CopyFields(original, copy, map);
            FillDefaults(copy);
            copy.OnCloned(original, map);
            copy.name = original.name + "(Clone)";
            ScriptableObject so = copy as ScriptableObject;
            if (so != null)
            {
                so.Wake();
            }
            return copy;
        }

        // ---- Unity serialisation rules ----

        // Serialised fields of a type: public (not [NonSerialized]) or [SerializeField], not static/readonly/const,
        // of a type Unity serialises. Base-class fields included.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out result))
                {
                    return result;
                }
            }
            List<FieldInfo> list = new List<FieldInfo>();
            HashSet<string> seen = new HashSet<string>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized)
                    {
                        continue;
                    }
                    // [SerializeReference] fields are treated like plain serialised fields here.
                    // Interface or abstract types are skipped, a null value is filled with a new
                    // instance, and each reference gets its own copy. Unity allows null in such
                    // fields and keeps both the runtime type and shared references between them.
                    bool marked = f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(SerializeReference), true);
                    if (!f.IsPublic && !marked)
                    {
                        continue;
                    }
                    // A base-class field with the same name as a derived one is skipped without
                    // notice, unlike Unity, which reports the name as serialised more than once.
                    if (!IsSerializableType(f.FieldType) || !seen.Add(f.Name))
                    {
                        continue;
                    }
                    list.Add(f);
                }
            }
            result = list.ToArray();
            lock (fieldCache)
            {
                fieldCache[type] = result;
            }
            return result;
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsElementSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsElementSerializable(t.GetGenericArguments()[0]);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer || t == typeof(object))
            {
                return false;
            }
            if (t.IsGenericType && !IsUnityEvent(t))
            {
                return false;
            }
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        private static bool IsElementSerializable(Type e)
        {
            if (e.IsArray || (e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)))
            {
                return false;
            }
            return IsSerializableType(e);
        }

        private static bool IsUnityEvent(Type t)
        {
            return typeof(Events.UnityEventBase).IsAssignableFrom(t);
        }

        // Unity's serialiser never leaves these null: string -> "", List<T>/T[] -> empty, a [Serializable] plain
        // class -> a new instance (no constructor needed), recursively up to depth 7. Unity object fields stay null.
        internal static void FillDefaults(object target)
        {
            FillDefaults(target, 0);
        }

        private static void FillDefaults(object target, int depth)
        {
            if (target == null || depth > 7)
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type ft = f.FieldType;
                if (typeof(Object).IsAssignableFrom(ft))
                {
                    continue;
                }
                object v = f.GetValue(target);
                if (v == null)
                {
                    v = DefaultFor(ft, depth);
                    if (v != null)
                    {
                        f.SetValue(target, v);
                    }
                }
                else if (FillInside(v, depth) && ft.IsValueType)
                {
                    f.SetValue(target, v);
                }
            }
        }

        private static bool IsPlainData(Type t)
        {
            return !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t)
                && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                && (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal))
                && IsSerializableType(t) && !t.IsAbstract;
        }

        private static object DefaultFor(Type t, int depth)
        {
            if (t == typeof(string))
            {
                return "";
            }
            if (t.IsArray)
            {
                return Array.CreateInstance(t.GetElementType(), 0);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(t);
            }
            if (IsUnityEvent(t) && !t.IsAbstract)
            {
                return Activator.CreateInstance(t, true);
            }
            if (!t.IsValueType && IsPlainData(t) && depth < 7)
            {
                object o = NewInstance(t);
                FillDefaults(o, depth + 1);
                return o;
            }
            return null;
        }

        // Fills inside a non-null value; true when the value is a boxed struct that was filled (to be stored back).
        private static bool FillInside(object v, int depth)
        {
            Type t = v.GetType();
            IList list = v as IList;
            if (list != null && (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))))
            {
                Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                if (!IsPlainData(e))
                {
                    return false;
                }
                for (int i = 0; i < list.Count; i++)
                {
                    object item = list[i];
                    if (item == null)
                    {
                        if (!e.IsValueType && depth < 7)
                        {
                            list[i] = DefaultFor(e, depth);
                        }
                    }
                    else if (FillInside(item, depth) && e.IsValueType)
                    {
                        list[i] = item;
                    }
                }
                return false;
            }
            if (IsPlainData(t))
            {
                FillDefaults(v, depth + 1);
                return t.IsValueType;
            }
            return false;
        }

        internal static object NewInstance(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object)
            {
                Object mapped;
                if (map.TryGetValue((Object)value, out mapped))
                {
                    return mapped;
                }
                return value;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal)
            {
                return value;
            }
            if (depth > 10)
            {
                return null;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)value;
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            if (IsUnityEvent(t))
            {
                Events.UnityEventBase copy = (Events.UnityEventBase)Activator.CreateInstance(t, true);
                copy.CopyListenersFrom((Events.UnityEventBase)value, map);
                return copy;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine")
            {
                return value;
            }
            if ((t.Attributes & TypeAttributes.Serializable) == 0)
            {
                return null;
            }
            object result = NewInstance(t);
            foreach (FieldInfo f in SerializedFields(t))
            {
                f.SetValue(result, CopyValue(f.GetValue(value), map, depth + 1));
            }
            return result;
        }
    }
}
