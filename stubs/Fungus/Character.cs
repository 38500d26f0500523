// Stands in for Fungus's Character: the name (and colour, dialog) a Say line is spoken with.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class Character : MonoBehaviour
    {
        public string nameText = "";
        public Color nameColor = Color.white;
        public SayDialog setSayDialog;

        private static readonly List<Character> activeCharacters = new List<Character>();

        public static List<Character> ActiveCharacters
        {
            get
            {
                activeCharacters.RemoveAll(c => c == null);
                return activeCharacters;
            }
        }

        /// <summary>The name shown: nameText, else the GameObject's name.</summary>
        public string NameText
        {
            get { return string.IsNullOrEmpty(nameText) ? gameObject.name : nameText; }
        }

        /// <summary>An active character whose shown name or GameObject name is name; null when none.</summary>
        public static Character Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            foreach (Character c in ActiveCharacters)
            {
                if (c.NameText == name || c.gameObject.name == name)
                {
                    return c;
                }
            }
            return null;
        }

        protected virtual void OnEnable()
        {
            if (!activeCharacters.Contains(this))
            {
                activeCharacters.Add(this);
            }
        }

        protected virtual void OnDisable()
        {
            activeCharacters.Remove(this);
        }
    }
}
