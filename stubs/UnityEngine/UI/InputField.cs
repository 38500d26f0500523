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

    public class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField]
            private string m_Text;
            [SerializeField]
            private Sprite m_Image;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }

            public Sprite image
            {
                get { return m_Image; }
                set { m_Image = value; }
            }
        }

        [Serializable]
        public class OptionDataList
        {
            [SerializeField]
            private List<OptionData> m_Options = new List<OptionData>();

            public List<OptionData> options
            {
                get { return m_Options; }
                set { m_Options = value; }
            }
        }

        [SerializeField]
        private OptionDataList m_Options = new OptionDataList();
        [SerializeField]
        private int m_Value;
        public Text captionText;
        public Image captionImage;

        public List<OptionData> options
        {
            get { return m_Options.options; }
            set
            {
                m_Options.options = value;
                RefreshShownValue();
            }
        }

        public void RefreshShownValue()
        {
            OptionData data = options.Count > 0 && m_Value >= 0 && m_Value < options.Count ? options[m_Value] : null;
            if (captionText != null)
            {
                captionText.text = data != null && data.text != null ? data.text : "";
            }
            if (captionImage != null)
            {
                captionImage.sprite = data == null ? null : data.image;
                captionImage.enabled = captionImage.sprite != null;
            }
        }

        public void AddOptions(List<string> newOptions)
        {
            foreach (string s in newOptions)
            {
                options.Add(new OptionData(s));
            }
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        protected virtual void Start()
        {
            RefreshShownValue();
        }

        // The option list is not drawn, so opening it changes nothing.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }
}
