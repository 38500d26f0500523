// Stand-in for Unity's PlayerPrefs: a JSON file "prefs.json" in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedFrom;

        internal static void ClearCache()
        {
            values = null;
            loadedFrom = null;
        }

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.json"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                string file = FilePath;
                if (values == null || loadedFrom != file)
                {
                    values = Read(file);
                    loadedFrom = file;
                }
                return values;
            }
        }

        private static Dictionary<string, object> Read(string file)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            if (!File.Exists(file))
            {
                return result;
            }
            try
            {
                JObject jo = JObject.Parse(File.ReadAllText(file));
                foreach (KeyValuePair<string, JToken> kv in jo)
                {
                    switch (kv.Value.Type)
                    {
                        case JTokenType.Integer: result[kv.Key] = (int)kv.Value; break;
                        case JTokenType.Float: result[kv.Key] = (float)kv.Value; break;
                        case JTokenType.String: result[kv.Key] = (string)kv.Value; break;
                    }
                }
            }
            catch (JsonException e)
            {
                Debug.LogError("PlayerPrefs: cannot read " + file + ": " + e.Message);
            }
            return result;
        }

        // Written at once, so the values survive a crash as well as a quit.
        public static void Save()
        {
            JObject jo = new JObject();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                if (kv.Value is int)
                {
                    jo[kv.Key] = (int)kv.Value;
                }
                else if (kv.Value is float)
                {
                    jo[kv.Key] = new JValue((double)(float)kv.Value);
                }
                else
                {
                    jo[kv.Key] = (string)kv.Value;
                }
            }
            File.WriteAllText(FilePath, jo.ToString(Formatting.Indented));
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            return key != null && Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        /// <summary>
        /// Every Set writes the file at once in this stub; Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
    }
}
