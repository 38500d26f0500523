// Stand-in for Unity's UI text entry and choice controls: InputField and Dropdown.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        protected string m_Text = "";
        [SerializeField]
        private Text m_TextComponent;
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set { SetText(value); }
        }

        public Text textComponent
        {
            get { return m_TextComponent; }
            set
            {
                m_TextComponent = value;
                UpdateLabel();
            }
        }

        private void SetText(string value)
        {
            // Line breaks are removed from every field here, while Unity removes them only when
            // the field's line type is single-line.
            m_Text = (value ?? "").Replace("\n", "").Replace("\r", "");
            UpdateLabel();
        }

        private void UpdateLabel()
        {
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_Text;
            }
        }

        protected virtual void OnEnable()
        {
            UpdateLabel();
        }

        // Focus has no effect here: the start's type command enters the text and ends the edit.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }

    public class Dropdown : Selectable
    {
        private readonly List<string> options = new List<string>();

        public void AddOptions(List<string> newOptions)
        {
            options.AddRange(newOptions);
        }

        public void ClearOptions()
        {
            options.Clear();
        }
    }
}
