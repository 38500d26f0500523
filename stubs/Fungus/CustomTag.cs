// Stands in for Fungus's CustomTag: while enabled, its start symbol in written text is replaced.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class CustomTag : MonoBehaviour
    {
        public string tagStartSymbol = "";
        public string replaceTagStartWith = "";

        private static readonly List<CustomTag> activeCustomTags = new List<CustomTag>();

        /// <summary>Applies this tag's current replacements again, also to the lines dialogs show now.</summary>
        public virtual void ReloadTag()
        {
            if (isActiveAndEnabled && !activeCustomTags.Contains(this))
            {
                activeCustomTags.Add(this);
            }
            SayDialog.RefreshOpenDialogs();
        }

        /// <summary>text with every active tag's symbols replaced.</summary>
        public static string Apply(string text)
        {
            activeCustomTags.RemoveAll(t => t == null);
            foreach (CustomTag tag in activeCustomTags)
            {
                if (!string.IsNullOrEmpty(tag.tagStartSymbol))
                {
                    text = text.Replace(tag.tagStartSymbol, tag.replaceTagStartWith ?? "");
                }
            }
            return text;
        }

        protected virtual void OnEnable()
        {
            if (!activeCustomTags.Contains(this))
            {
                activeCustomTags.Add(this);
            }
        }

        protected virtual void OnDisable()
        {
            activeCustomTags.Remove(this);
        }
    }
}
