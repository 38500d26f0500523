// Stands in for I2 Localization's LocalizationManager (I2.Loc): languages and terms from Resources "I2Languages".
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Reads Resources/I2Languages (a text asset holding JSON:
    /// {"languages": ["English", ...], "terms": {"Term": {"English": "..."}}}). Without it no
    /// language is known. The current language starts as the first one listed; setting it
    /// relocalizes every live Localize label, as I2's LocalizeAll does.
    /// </summary>
    public static class LocalizationManager
    {
        private static object source;
        private static bool loaded;
        private static readonly List<string> languages = new List<string>();
        private static readonly Dictionary<string, Dictionary<string, string>> terms = new Dictionary<string, Dictionary<string, string>>();
        private static string currentLanguage = "";

        public static string CurrentLanguage
        {
            get
            {
                Load();
                return currentLanguage;
            }
            set
            {
                // As in I2, a language the data does not have is ignored.
                string name = GetSupportedLanguage(value);
                if (!string.IsNullOrEmpty(name))
                {
                    currentLanguage = name;
                    foreach (Localize label in UnityEngine.Object.FindObjectsOfType<Localize>())
                    {
                        label.OnLocalize();
                    }
                }
            }
        }

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true)
        {
            if (Initialize)
            {
                Load();
            }
            return Find(Language, AllowDiscartingRegion) != null;
        }

        /// <summary>The term's text in the current language, or null when there is none.</summary>
        public static string GetTranslation(string Term)
        {
            Load();
            Dictionary<string, string> texts;
            string text;
            if (Term != null && terms.TryGetValue(Term, out texts) && texts.TryGetValue(currentLanguage, out text))
            {
                return text;
            }
            return null;
        }

        public static string GetSupportedLanguage(string Language)
        {
            Load();
            return Find(Language, true);
        }

        private static string Find(string language, bool allowDiscardingRegion)
        {
            if (string.IsNullOrEmpty(language))
            {
                return null;
            }
            foreach (string name in languages)
            {
                if (string.Equals(name, language, StringComparison.OrdinalIgnoreCase))
                {
                    return name;
                }
            }
            if (allowDiscardingRegion)
            {
                string bare = WithoutRegion(language);
                foreach (string name in languages)
                {
                    if (string.Equals(WithoutRegion(name), bare, StringComparison.OrdinalIgnoreCase))
                    {
                        return name;
                    }
                }
            }
            return null;
        }

        /// <summary>"English (Canada)" and "English-CA" both become "English".</summary>
        private static string WithoutRegion(string language)
        {
            int cut = language.IndexOfAny(new char[] { '(', '-', '/', '[' });
            return (cut < 0 ? language : language.Substring(0, cut)).Trim();
        }

        /// <summary>(Re)reads the data whenever Resources hands out a different asset (e.g. after a reset).</summary>
        private static void Load()
        {
            TextAsset asset = Resources.Load<TextAsset>("I2Languages");
            object current = asset == null ? null : asset;
            if (loaded && ReferenceEquals(current, source))
            {
                return;
            }
            loaded = true;
            source = current;
            languages.Clear();
            terms.Clear();
            currentLanguage = "";
            if (asset == null)
            {
                return;
            }
            JObject data = JObject.Parse(asset.text);
            JArray names = data["languages"] as JArray;
            if (names != null)
            {
                foreach (JToken name in names)
                {
                    languages.Add((string)name);
                }
            }
            JObject termTable = data["terms"] as JObject;
            if (termTable != null)
            {
                foreach (JProperty term in termTable.Properties())
                {
                    Dictionary<string, string> texts = new Dictionary<string, string>();
                    foreach (JProperty text in ((JObject)term.Value).Properties())
                    {
                        texts[text.Name] = (string)text.Value;
                    }
                    terms[term.Name] = texts;
                }
            }
            if (languages.Count > 0)
            {
                currentLanguage = languages[0];
            }
        }
    }
}
