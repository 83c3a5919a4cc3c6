// Stand-in for the Unity engine: JsonUtility, through Newtonsoft.Json. Only public fields and
// [SerializeField] ones are written and read; a field holding an engine object is {"instanceID":N}.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings __settings = new JsonSerializerSettings
        {
            ContractResolver = new __FieldResolver(),
            Converters = { new __ObjectConverter() },
            DateParseHandling = DateParseHandling.None,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        /// <summary>
        /// Unity throws an ArgumentException when T is an array type or a MonoBehaviour or
        /// ScriptableObject type; this stub has no such check.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            try { return JsonConvert.DeserializeObject<T>(json, __settings); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            try { JsonConvert.PopulateObject(json, objectToOverwrite, __settings); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, __settings); }

        class __FieldResolver : DefaultContractResolver
        {
            /// <summary>
            /// Fields of a nested class are written here whether or not the class is marked
            /// [Serializable], which Unity requires.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var fields = new List<MemberInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(IsSerialized));
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        class __ObjectConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                new JObject { ["instanceID"] = value is Object o && o ? o.GetInstanceID() : 0 }.WriteTo(writer);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JToken token = JToken.Load(reader);
                int id = token.Type == JTokenType.Object ? (int?)token["instanceID"] ?? 0 : 0;
                return Object.live.TryGetValue(id, out Object o) && objectType.IsInstanceOfType(o) ? o : null;
            }
        }
    }
}
