// Stand-in for Unity's Resources: assets are JSON (and text) files under Engine.ResourcesRoot, loaded once and cached.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private string textValue = "";

        public TextAsset()
        {
        }

        internal TextAsset(byte[] bytes)
        {
            textValue = System.Text.Encoding.UTF8.GetString(bytes);
            if (textValue.Length > 0 && textValue[0] == '\uFEFF')
            {
                textValue = textValue.Substring(1);
            }
        }

        public string text
        {
            get { return textValue; }
        }

        public override string ToString()
        {
            return textValue;
        }
    }

    public static class Resources
    {
        private static readonly string[] extensions = { ".json", ".txt", ".csv", ".bytes", ".xml", ".html", ".htm", ".yaml", ".fnt" };
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            cache.Clear();
            placeholders.Clear();
        }

        internal static IEnumerable<Object> CachedAssets()
        {
            return new List<Object>(cache.Values);
        }

        // ---- Unity API ----

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(path);
            if (file == null)
            {
                // Unity's Resources.Load returns null for any missing asset; here a missing
                // sprite, texture, clip, material, mesh or shader gets a cached blank placeholder
                // instead, and only other types get null.
                return IsArtType(systemTypeInstance) ? Placeholder(path, systemTypeInstance) : null;
            }
            return Fit(LoadFile(file, systemTypeInstance), systemTypeInstance);
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T)))
            {
                result.Add((T)o);
            }
            return result.ToArray();
        }

        // Every asset in the folder and its subfolders (ordinal order of relative path) that fits the type.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> result = new List<Object>();
            string dir = Path.Combine(Engine.ResourcesRoot, Normalize(path));
            if (!Directory.Exists(dir))
            {
                return result.ToArray();
            }
            List<string> files = new List<string>();
            foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
            {
                if (Array.IndexOf(extensions, Path.GetExtension(f).ToLowerInvariant()) >= 0)
                {
                    files.Add(f);
                }
            }
            files.Sort((a, b) => string.CompareOrdinal(Relative(a), Relative(b)));
            foreach (string f in files)
            {
                Object fitted = Fit(LoadFile(f, systemTypeInstance), systemTypeInstance);
                if (fitted != null)
                {
                    result.Add(fitted);
                }
            }
            return result.ToArray();
        }

        // ---- files ----

        private static string Normalize(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim('/');
        }

        private static string Relative(string file)
        {
            return Path.GetRelativePath(Engine.ResourcesRoot, file).Replace('\\', '/');
        }

        private static string FindFile(string path)
        {
            string basePath = Path.Combine(Engine.ResourcesRoot, Normalize(path));
            foreach (string ext in extensions)
            {
                if (File.Exists(basePath + ext))
                {
                    return basePath + ext;
                }
            }
            return null;
        }

        private static Object Fit(Object asset, Type type)
        {
            if (Object.IsNull(asset))
            {
                return null;
            }
            if (type.IsInstanceOfType(asset))
            {
                return asset;
            }
            GameObject go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            return null;
        }

        private static Object LoadFile(string file, Type requested)
        {
            string key = Path.GetFullPath(file);
            Object asset;
            // Unity imports a .json file only as a TextAsset; here the same file is built into the
            // asset its "$type" names when another type is requested, and the "|text" suffix keeps
            // the two cached apart.
            if (typeof(TextAsset).IsAssignableFrom(requested) && file.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
            {
                // Asked for as text, a .json file is a TextAsset (as Unity imports it).
                string textKey = key + "|text";
                if (!cache.TryGetValue(textKey, out asset) || Object.IsNull(asset))
                {
                    asset = new TextAsset(File.ReadAllBytes(file));
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    cache[textKey] = asset;
                }
                return asset;
            }
            if (cache.TryGetValue(key, out asset) && !Object.IsNull(asset))
            {
                return asset;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            if (!file.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
            {
                asset = new TextAsset(File.ReadAllBytes(file));
                asset.name = name;
                cache[key] = asset;
                return asset;
            }
            JObject jo;
            try
            {
                jo = JObject.Parse(File.ReadAllText(file));
            }
            catch (JsonException e)
            {
                // A file that fails to parse is not cached, so each later Load reads and parses it
                // again.
                Debug.LogError("Resources: cannot read " + Relative(file) + ": " + e.Message);
                return null;
            }
            LoadContext ctx = new LoadContext();
            ctx.file = Relative(file);
            return ctx.Create(jo, requested, name, key);
        }

        // ---- art placeholders ----

        internal static bool IsArtType(Type t)
        {
            return typeof(Sprite).IsAssignableFrom(t) || typeof(Texture2D).IsAssignableFrom(t) || typeof(AudioClip).IsAssignableFrom(t)
                || typeof(Material).IsAssignableFrom(t) || typeof(Mesh).IsAssignableFrom(t) || typeof(Shader).IsAssignableFrom(t);
        }

        // A blank stand-in for art that is not in the repository, named after the last part of its path.
        private static Object Placeholder(string path, Type type)
        {
            string key = type.FullName + "|" + Normalize(path);
            Object o;
            if (placeholders.TryGetValue(key, out o) && !Object.IsNull(o))
            {
                return o;
            }
            string name = Path.GetFileName(Normalize(path));
            if (type == typeof(Shader))
            {
                o = Shader.Find(name);
            }
            else if (type == typeof(Material))
            {
                o = new Material(Shader.Find("Standard"));
            }
            else
            {
                o = (Object)Activator.CreateInstance(type, true);
            }
            o.name = name;
            placeholders[key] = o;
            return o;
        }

        // ---- building assets from JSON ----

        internal sealed class LoadContext
        {
            internal string file;
            internal GameObject prefabRoot;

            internal Object Create(JObject jo, Type requested, string defaultName, string cacheKey)
            {
                Type type = requested;
                JToken typeToken;
                if (jo.TryGetValue("$type", out typeToken))
                {
                    type = TypeFinder.Find((string)typeToken);
                    if (type == null)
                    {
                        Debug.LogError("Resources: unknown type '" + (string)typeToken + "' in " + file);
                        return null;
                    }
                }
                if (type == null || type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
                {
                    Debug.LogError("Resources: " + file + " names no asset type (\"$type\")");
                    return null;
                }
                string name = jo["name"] != null && jo["name"].Type == JTokenType.String ? (string)jo["name"] : defaultName;
                if (type == typeof(GameObject))
                {
                    return BuildPrefab(jo, name, cacheKey);
                }
                if (typeof(Component).IsAssignableFrom(type))
                {
                    Debug.LogError("Resources: a component (" + type.Name + ") must be inside a GameObject asset (" + file + ")");
                    return null;
                }
                Object asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                // The asset is cached before its fields are read, so a field that names this same
                // path gets this object back rather than loading it again.
                if (cacheKey != null)
                {
                    cache[cacheKey] = asset;
                }
                Populate(jo, asset);
                Cloner.FillDefaults(asset);
                asset.name = name;
                ScriptableObject so = asset as ScriptableObject;
                if (so != null)
                {
                    so.Wake();
                }
                return asset;
            }

            internal Object Inline(JObject jo, Type fieldType)
            {
                return Create(jo, fieldType, "", null);
            }

            private void Populate(JObject jo, object target)
            {
                JObject copy = (JObject)jo.DeepClone();
                copy.Remove("$type");
                try
                {
                    using (JsonReader reader = copy.CreateReader())
                    {
                        Json.Serializer(this).Populate(reader, target);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("Resources: bad field value in " + file + " (" + target.GetType().Name + "): " + e.Message);
                }
            }

            private GameObject BuildPrefab(JObject jo, string name, string cacheKey)
            {
                // Components are collected here and filled only after the whole hierarchy exists,
                // so a "./Child" reference can reach children listed after it.
                List<KeyValuePair<Component, JObject>> pending = new List<KeyValuePair<Component, JObject>>();
                GameObject root = BuildObject(jo, name, null, pending);
                if (cacheKey != null)
                {
                    cache[cacheKey] = root;
                }
                // Saved and restored because an inline GameObject field builds its own prefab
                // through this same context, which points prefabRoot at that prefab's root until
                // its components are filled.
                GameObject outer = prefabRoot;
                prefabRoot = root;
                foreach (KeyValuePair<Component, JObject> pair in pending)
                {
                    Populate(pair.Value, pair.Key);
                    Cloner.FillDefaults(pair.Key);
                }
                prefabRoot = outer;
                return root;
            }

            private GameObject BuildObject(JObject jo, string name, Transform parent, List<KeyValuePair<Component, JObject>> pending)
            {
                GameObject go = new GameObject(name, false);
                JToken v;
                if (jo.TryGetValue("active", out v))
                {
                    go.SetActiveSilently((bool)v);
                }
                if (jo.TryGetValue("tag", out v))
                {
                    go.tag = (string)v;
                }
                if (jo.TryGetValue("layer", out v))
                {
                    // A negative result from NameToLayer, such as -1, becomes layer 0; a number is
                    // used as it stands.
                    go.layer = v.Type == JTokenType.String ? Math.Max(0, LayerMask.NameToLayer((string)v)) : (int)v;
                }
                RectTransform rt = (RectTransform)go.transform;
                JsonSerializer s = Json.Serializer(this);
                if (jo.TryGetValue("localPosition", out v))
                {
                    rt.localPosition = v.ToObject<Vector3>(s);
                }
                if (parent != null)
                {
                    rt.parentValue = parent;
                    parent.children.Add(rt);
                }
                JArray comps = jo["components"] as JArray;
                if (comps != null)
                {
                    foreach (JToken ct in comps)
                    {
                        JObject cj = ct as JObject;
                        string typeName = cj == null ? null : (string)cj["$type"];
                        Type type = TypeFinder.Find(typeName);
                        if (type == null || !typeof(Component).IsAssignableFrom(type))
                        {
                            Debug.LogError("Resources: unknown component type '" + typeName + "' in " + file);
                            continue;
                        }
                        // A Transform entry fills the object's existing transform, and a
                        // [DisallowMultipleComponent] type already on the object is reused, so its
                        // JSON is applied to that one instead of adding another.
                        Component c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.GetComponent(type) != null && type.IsDefined(typeof(DisallowMultipleComponent), true) ? go.GetComponent(type) : go.AddComponent(type);
                        pending.Add(new KeyValuePair<Component, JObject>(c, cj));
                    }
                }
                JArray children = jo["children"] as JArray;
                if (children != null)
                {
                    foreach (JToken ch in children)
                    {
                        JObject chj = ch as JObject;
                        if (chj != null)
                        {
                            string childName = chj["name"] != null ? (string)chj["name"] : "GameObject";
                            BuildObject(chj, childName, rt, pending);
                        }
                    }
                }
                return go;
            }

            // A field value given as a string: "./Child/Path" (inside a prefab) or a Resources path.
            internal Object Resolve(string path, Type fieldType)
            {
                if (prefabRoot != null && (path == "." || path.StartsWith("./")))
                {
                    // For "./Arm/Hand" this searches Find("Arm/Hand") below the prefab root; "."
                    // is the root itself.
                    Transform t = path == "." ? prefabRoot.transform : prefabRoot.transform.Find(path.Substring(2));
                    if (t == null)
                    {
                        Debug.LogError("Resources: no object '" + path + "' in prefab " + file);
                        return null;
                    }
                    if (fieldType.IsInstanceOfType(t.gameObject))
                    {
                        return t.gameObject;
                    }
                    Component c = t.gameObject.GetComponent(fieldType);
                    if (c == null)
                    {
                        Debug.LogError("Resources: '" + path + "' in prefab " + file + " has no " + fieldType.Name);
                    }
                    return c;
                }
                Object o = Load(path, fieldType);
                if (o == null)
                {
                    Debug.LogError("Resources: no " + fieldType.Name + " asset '" + path + "' (field in " + file + ")");
                }
                return o;
            }
        }
    }
}
