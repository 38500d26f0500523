// Stands in for Fungus's Localization: story lines by id from a CSV with one column per language.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Fungus
{
    /// <summary>
    /// localizationFile is a Resources path of a CSV text asset. Its first row is the header:
    /// the id column, then one column per language (named by the language). Each further row is
    /// one id and its texts. A Say command with that "id" shows the activeLanguage column.
    /// </summary>
    public class Localization : MonoBehaviour
    {
        public string activeLanguage = "";
        public string localizationFile = "";

        private object source;
        private string loadedPath;
        private readonly List<string> languages = new List<string>();
        private readonly Dictionary<string, List<string>> rows = new Dictionary<string, List<string>>();

        /// <summary>Sets the language; with forceUpdateSceneText the open dialog lines are shown in it at once.</summary>
        public virtual void SetActiveLanguage(string languageName, bool forceUpdateSceneText = false)
        {
            activeLanguage = languageName ?? "";
            Load();
            if (activeLanguage != "" && languages.Count > 0 && !languages.Contains(activeLanguage))
            {
                Debug.LogWarning("Localization: no column for language " + activeLanguage + " in " + localizationFile);
            }
            if (forceUpdateSceneText)
            {
                SayDialog.RefreshOpenDialogs();
            }
        }

        /// <summary>The active language's text for stringId, or null when the file has none.</summary>
        public virtual string GetLocalizedString(string stringId)
        {
            Load();
            int column = languages.IndexOf(activeLanguage);
            List<string> row;
            if (column < 0 || stringId == null || !rows.TryGetValue(stringId, out row) || column + 1 >= row.Count)
            {
                return null;
            }
            string text = row[column + 1];
            return text == "" ? null : text;
        }

        private void Load()
        {
            TextAsset asset = string.IsNullOrEmpty(localizationFile) ? null : Resources.Load<TextAsset>(localizationFile);
            object current = asset == null ? null : asset;
            if (loadedPath == localizationFile && ReferenceEquals(current, source))
            {
                return;
            }
            loadedPath = localizationFile;
            source = current;
            languages.Clear();
            rows.Clear();
            if (asset == null)
            {
                if (!string.IsNullOrEmpty(localizationFile))
                {
                    Debug.LogWarning("Localization: file " + localizationFile + " not found");
                }
                return;
            }
            List<List<string>> table = ParseCsv(asset.text);
            if (table.Count == 0)
            {
                return;
            }
            for (int i = 1; i < table[0].Count; i++)
            {
                languages.Add(table[0][i].Trim());
            }
            for (int r = 1; r < table.Count; r++)
            {
                if (table[r].Count > 0 && table[r][0] != "")
                {
                    rows[table[r][0]] = table[r];
                }
            }
        }

        /// <summary>RFC 4180 style: commas, quoted fields with "" escapes and line breaks.</summary>
        private static List<List<string>> ParseCsv(string text)
        {
            List<List<string>> table = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            bool any = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                    continue;
                }
                if (c == '"')
                {
                    quoted = true;
                    any = true;
                }
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    any = true;
                }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    if (any || field.Length > 0)
                    {
                        row.Add(field.ToString());
                        table.Add(row);
                    }
                    row = new List<string>();
                    field.Clear();
                    any = false;
                }
                else
                {
                    field.Append(c);
                    any = true;
                }
            }
            if (any || field.Length > 0)
            {
                row.Add(field.ToString());
                table.Add(row);
            }
            return table;
        }
    }
}
