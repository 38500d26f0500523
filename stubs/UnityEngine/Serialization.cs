// Stand-in for Unity's serialiser rules when reading/writing JSON: only serialised fields, through Newtonsoft.Json.
#pragma warning disable SYSLIB0050
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    // Members of a type = its Unity-serialised fields (public or [SerializeField], of serialisable types).
    internal sealed class FieldContractResolver : DefaultContractResolver
    {
        internal static readonly FieldContractResolver Instance = new FieldContractResolver();

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            JsonObjectContract contract = base.CreateObjectContract(objectType);
            if (!objectType.IsAbstract && !objectType.IsInterface && (contract.DefaultCreator == null || contract.DefaultCreatorNonPublic))
            {
                Type t = objectType;
                contract.DefaultCreator = () => Cloner.NewInstance(t);
                contract.DefaultCreatorNonPublic = false;
            }
            return contract;
        }

        protected override JsonContract CreateContract(Type objectType)
        {
            if (!objectType.IsPrimitive && objectType != typeof(string) && !objectType.IsArray && !objectType.IsEnum
                && (objectType.Attributes & TypeAttributes.Serializable) != 0 && !typeof(System.Collections.IEnumerable).IsAssignableFrom(objectType)
                && !(objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(Nullable<>)))
            {
                return CreateObjectContract(objectType);
            }
            if (typeof(Object).IsAssignableFrom(objectType) || typeof(Events.UnityEventBase).IsAssignableFrom(objectType))
            {
                return CreateObjectContract(objectType);
            }
            return base.CreateContract(objectType);
        }

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            List<JsonProperty> result = new List<JsonProperty>();
            foreach (FieldInfo f in Cloner.SerializedFields(type))
            {
                // UnityEvent fields are skipped, so JSON assets cannot set their listeners;
                // Unity's serialiser stores a UnityEvent's persistent calls.
                if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType))
                {
                    continue;
                }
                JsonProperty p = new JsonProperty();
                p.PropertyName = f.Name;
                p.UnderlyingName = f.Name;
                p.PropertyType = f.FieldType;
                p.DeclaringType = f.DeclaringType;
                p.ValueProvider = new ReflectionValueProvider(f);
                p.Readable = true;
                p.Writable = true;
                result.Add(p);
            }
            return result;
        }
    }

    // References to Unity objects inside JSON assets: a Resources path (or "./Child/Path" inside a prefab),
    // an inline asset object, or (JsonUtility) {"instanceID": n}.
    internal sealed class ObjectReferenceConverter : JsonConverter
    {
        private readonly Resources.LoadContext context;

        internal ObjectReferenceConverter(Resources.LoadContext context)
        {
            this.context = context;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(Object).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            if (token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
            {
                return null;
            }
            if (token.Type == JTokenType.String)
            {
                string path = (string)token;
                // An empty string, or any string when no load context was given, reads as null
                // instead of as a path.
                if (string.IsNullOrEmpty(path) || context == null)
                {
                    return null;
                }
                return context.Resolve(path, objectType);
            }
            JObject jo = token as JObject;
            if (jo != null)
            {
                JToken id;
                if (jo.TryGetValue("instanceID", out id) && jo.Count == 1)
                {
                    return Engine.FindByInstanceId((int)id, objectType);
                }
                if (context != null)
                {
                    return context.Inline(jo, objectType);
                }
            }
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Object o = value as Object;
            if (Object.IsNull(o))
            {
                writer.WriteStartObject();
                writer.WritePropertyName("instanceID");
                writer.WriteValue(0);
                writer.WriteEndObject();
                return;
            }
            writer.WriteStartObject();
            writer.WritePropertyName("instanceID");
            writer.WriteValue(o.GetInstanceID());
            writer.WriteEndObject();
        }
    }

    internal static class Json
    {
        internal static JsonSerializer Serializer(Resources.LoadContext context)
        {
            JsonSerializerSettings s = new JsonSerializerSettings();
            s.ContractResolver = FieldContractResolver.Instance;
            // Replace means collections and nested objects in the JSON replace the field's current
            // value instead of being merged into it.
            s.ObjectCreationHandling = ObjectCreationHandling.Replace;
            s.MissingMemberHandling = MissingMemberHandling.Ignore;
            s.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            s.TypeNameHandling = TypeNameHandling.None;
            s.MetadataPropertyHandling = MetadataPropertyHandling.Ignore;
            s.Converters.Add(new ObjectReferenceConverter(context));
            return JsonSerializer.Create(s);
        }
    }
}
