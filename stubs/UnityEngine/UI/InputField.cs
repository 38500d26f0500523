// Stand-in for Unity's UI text entry and choice controls: InputField and Dropdown.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TouchScreenKeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7
    }
}

namespace UnityEngine.UI
{
    public class InputField : Selectable, ISubmitHandler, IPointerClickHandler
    {
        public enum ContentType
        {
            Standard = 0,
            Autocorrected = 1,
            IntegerNumber = 2,
            DecimalNumber = 3,
            Alphanumeric = 4,
            Name = 5,
            EmailAddress = 6,
            Password = 7,
            Pin = 8,
            Custom = 9
        }

        public enum InputType
        {
            Standard = 0,
            AutoCorrect = 1,
            Password = 2
        }

        public enum LineType
        {
            SingleLine = 0,
            MultiLineSubmit = 1,
            MultiLineNewline = 2
        }

        public enum CharacterValidation
        {
            None = 0,
            Integer = 1,
            Decimal = 2,
            Alphanumeric = 3,
            Name = 4,
            EmailAddress = 5
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [SerializeField]
        protected string m_Text = "";
        [SerializeField]
        private int m_CharacterLimit;
        [SerializeField]
        private Text m_TextComponent;
        public Graphic placeholder;
        public ContentType contentType = ContentType.Standard;
        public InputType inputType = InputType.Standard;
        public LineType lineType = LineType.SingleLine;
        public CharacterValidation characterValidation = CharacterValidation.None;
        public TouchScreenKeyboardType keyboardType;
        public bool readOnly;
        public char asteriskChar = '*';
        public float caretBlinkRate = 0.85f;
        public int caretWidth = 1;
        public Color selectionColor = new Color(0.66f, 0.8f, 1f, 0.75f);
        public bool shouldHideMobileInput;
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public OnValidateInput onValidateInput;
        private bool focused;

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                SetText(m_Text, true);
            }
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

        public bool isFocused
        {
            get { return focused; }
        }

        public bool multiLine
        {
            get { return lineType != LineType.SingleLine; }
        }

        public int caretPosition { get; set; }
        public int selectionAnchorPosition { get; set; }
        public int selectionFocusPosition { get; set; }

        public void SetTextWithoutNotify(string input)
        {
            SetText(input, false);
        }

        private void SetText(string value, bool sendCallback)
        {
            string v = value ?? "";
            if (lineType == LineType.SingleLine)
            {
                v = v.Replace("\n", "").Replace("\r", "");
            }
            if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit)
            {
                v = v.Substring(0, m_CharacterLimit);
            }
            if (v == m_Text)
            {
                return;
            }
            m_Text = v;
            caretPosition = v.Length;
            UpdateLabel();
            if (sendCallback)
            {
                onValueChanged.Invoke(m_Text);
            }
        }

        private void UpdateLabel()
        {
            if (m_TextComponent != null)
            {
                m_TextComponent.text = contentType == ContentType.Password || inputType == InputType.Password
                    ? new string(asteriskChar, m_Text.Length)
                    : m_Text;
            }
            if (placeholder != null)
            {
                placeholder.enabled = m_Text.Length == 0;
            }
        }

        protected virtual void OnEnable()
        {
            UpdateLabel();
        }

        public void ActivateInputField()
        {
            if (IsActive() && IsInteractable())
            {
                focused = true;
            }
        }

        public void DeactivateInputField()
        {
            if (!focused)
            {
                return;
            }
            focused = false;
            onEndEdit.Invoke(m_Text);
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            ActivateInputField();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (IsActive() && IsInteractable() && !focused)
            {
                focused = true;
            }
        }

        public void ForceLabelUpdate()
        {
            UpdateLabel();
        }

        public void MoveTextEnd(bool shift)
        {
            caretPosition = m_Text.Length;
        }

        public void MoveTextStart(bool shift)
        {
            caretPosition = 0;
        }
    }

    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler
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

            public OptionData(Sprite image)
            {
                m_Image = image;
            }

            public OptionData(string text, Sprite image)
            {
                m_Text = text;
                m_Image = image;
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

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField]
        private OptionDataList m_Options = new OptionDataList();
        [SerializeField]
        private int m_Value;
        public RectTransform template;
        public Text captionText;
        public Image captionImage;
        public Text itemText;
        public Image itemImage;
        public float alphaFadeSpeed = 0.15f;
        public DropdownEvent onValueChanged = new DropdownEvent();
        private bool expanded;

        public List<OptionData> options
        {
            get { return m_Options.options; }
            set
            {
                m_Options.options = value;
                RefreshShownValue();
            }
        }

        public int value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public void SetValueWithoutNotify(int input)
        {
            Set(input, false);
        }

        private void Set(int input, bool sendCallback)
        {
            if (options.Count == 0)
            {
                return;
            }
            int v = Mathf.Clamp(input, 0, options.Count - 1);
            if (v == m_Value)
            {
                return;
            }
            m_Value = v;
            RefreshShownValue();
            if (sendCallback)
            {
                onValueChanged.Invoke(m_Value);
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

        public void AddOptions(List<OptionData> newOptions)
        {
            options.AddRange(newOptions);
            RefreshShownValue();
        }

        public void AddOptions(List<string> newOptions)
        {
            foreach (string s in newOptions)
            {
                options.Add(new OptionData(s));
            }
            RefreshShownValue();
        }

        public void AddOptions(List<Sprite> newOptions)
        {
            foreach (Sprite s in newOptions)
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

        public void Show()
        {
            if (IsActive() && IsInteractable())
            {
                expanded = true;
            }
        }

        public void Hide()
        {
            expanded = false;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Show();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            Show();
        }
    }
}
