// Stand-in for Unity's JsonUtility: public and [SerializeField] fields of an object, through Newtonsoft.Json.
using System;
using System.Collections;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        // Like Unity, only an object's fields are written: a list, array or plain value gives "{}".
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            JObject jo = new JObject();
            Type t = obj.GetType();
            if (!t.IsPrimitive && !(obj is string) && !(obj is IEnumerable))
            {
                JsonSerializer s = Json.Serializer(null);
                foreach (FieldInfo f in Cloner.SerializedFields(t))
                {
                    if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) || IsEngineField(f))
                    {
                        continue;
                    }
                    object v = f.GetValue(obj);
                    // A null field that is not an engine Object is written as JSON null in this
                    // stub; Unity's serializer writes an empty value instead, for example "" for a
                    // null string.
                    jo[f.Name] = v == null ? (typeof(Object).IsAssignableFrom(f.FieldType) ? JObject.Parse("{\"instanceID\":0}") : JValue.CreateNull()) : JToken.FromObject(v, s);
                }
            }
            return jo.ToString(prettyPrint ? Formatting.Indented : Formatting.None);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            JObject jo = Parse(json);
            object result = Cloner.NewInstance(type);
            if (!(result is IEnumerable))
            {
                Populate(jo, result);
            }
            return result;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException("objectToOverwrite");
            }
            JObject jo = Parse(json);
            if (!(objectToOverwrite is IEnumerable))
            {
                Populate(jo, objectToOverwrite);
            }
        }

        // Fields of the engine's own base classes (e.g. Behaviour's enabled flag) are not the script's data.
        private static bool IsEngineField(FieldInfo f)
        {
            Type d = f.DeclaringType;
            return d == typeof(Behaviour) || d == typeof(MonoBehaviour) || d == typeof(Component) || d == typeof(ScriptableObject);
        }

        private static JObject Parse(string json)
        {
            JToken token;
            try
            {
                token = JToken.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            JObject jo = token as JObject;
            if (jo == null)
            {
                throw new ArgumentException("JSON must represent an object type.");
            }
            return jo;
        }

        private static void Populate(JObject jo, object target)
        {
            JsonSerializer s = Json.Serializer(null);
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
            {
                JToken v;
                if (!jo.TryGetValue(f.Name, out v) || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) || IsEngineField(f))
                {
                    continue;
                }
                f.SetValue(target, v.ToObject(f.FieldType, s));
            }
        }
    }
}
