// Stands in for Fungus's SayDialog: shows a character name and a story line, a click goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fungus
{
    /// <summary>
    /// Hidden (its children deactivated) until a line is said; closes after the last line of a
    /// run (unless a menu follows), then calls onFadeOutComplete. A click on the dialog object
    /// continues a line that waits for input.
    /// </summary>
    public class SayDialog : MonoBehaviour, IPointerClickHandler
    {
        public Text nameText;
        public Text storyText;

        /// <summary>Called each time the dialog closes.</summary>
        [NonSerialized]
        public Action onFadeOutComplete;

        private static SayDialog activeSayDialog;

        private Writer writer;
        private bool isOpen;
        private bool closePending;
        private string nameRaw = "";
        private string storyRaw = "";
        private readonly List<GameObject> hiddenChildren = new List<GameObject>();

        /// <summary>Supplies the current line again when tags or the language change.</summary>
        internal Func<string> lineSource;

        public static SayDialog ActiveSayDialog
        {
            get { return activeSayDialog; }
            set { activeSayDialog = value; }
        }

        /// <summary>
        /// The active dialog: the last one used while it is active in the scene, else the first
        /// active one, else an inactive one (activated), else a new one.
        /// </summary>
        public static SayDialog GetSayDialog()
        {
            if (activeSayDialog != null && activeSayDialog.gameObject.activeInHierarchy)
            {
                return activeSayDialog;
            }
            SayDialog inactive = activeSayDialog;
            foreach (GameObject root in Engine.Roots())
            {
                foreach (SayDialog dialog in root.GetComponentsInChildren<SayDialog>(true))
                {
                    if (dialog.gameObject.activeInHierarchy)
                    {
                        activeSayDialog = dialog;
                        return dialog;
                    }
                    if (inactive == null)
                    {
                        inactive = dialog;
                    }
                }
            }
            if (inactive == null)
            {
                inactive = new GameObject("SayDialog").AddComponent<SayDialog>();
            }
            inactive.gameObject.SetActive(true);
            activeSayDialog = inactive;
            return inactive;
        }

        public virtual void SetCharacterName(string name, Color color)
        {
            EnsureParts();
            nameRaw = name ?? "";
            nameText.text = Writer.Format(nameRaw);
            nameText.color = color;
        }

        /// <summary>Opens the dialog and writes text; with waitForInput it waits for a click.</summary>
        public virtual IEnumerator DoSay(string text, bool clearPrevious, bool waitForInput, Action onComplete)
        {
            EnsureParts();
            Open();
            storyRaw = text ?? "";
            IEnumerator write = writer.Write(storyRaw, clearPrevious, waitForInput, false, null, onComplete);
            while (write.MoveNext())
            {
                yield return write.Current;
            }
        }

        /// <summary>Closes the dialog at the end of this frame unless another line starts first.</summary>
        public virtual void FadeWhenDone()
        {
            closePending = true;
        }

        /// <summary>Stops the line being written or waited on and closes the dialog.</summary>
        public virtual void Stop()
        {
            if (writer != null)
            {
                writer.Stop();
            }
            Close();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (writer != null && writer.IsWaitingForInput)
            {
                writer.OnNextLineEvent();
            }
        }

        /// <summary>Writes the open line again (custom tags or language changed).</summary>
        public virtual void RefreshText()
        {
            if (!isOpen)
            {
                return;
            }
            if (lineSource != null)
            {
                storyRaw = lineSource();
            }
            nameText.text = Writer.Format(nameRaw);
            storyText.text = Writer.Format(storyRaw);
        }

        internal static void RefreshOpenDialogs()
        {
            foreach (SayDialog dialog in FindObjectsOfType<SayDialog>())
            {
                dialog.RefreshText();
            }
        }

        protected virtual void Start()
        {
            if (!isOpen)
            {
                HideChildren();
            }
        }

        protected virtual void LateUpdate()
        {
            if (closePending && (writer == null || !writer.IsWaitingForInput))
            {
                Close();
            }
        }

        private void Open()
        {
            closePending = false;
            if (isOpen)
            {
                return;
            }
            isOpen = true;
            foreach (GameObject child in hiddenChildren)
            {
                if (child != null)
                {
                    child.SetActive(true);
                }
            }
            hiddenChildren.Clear();
            ShowUpToHere(nameText.transform);
            ShowUpToHere(storyText.transform);
        }

        private void Close()
        {
            closePending = false;
            lineSource = null;
            if (!isOpen)
            {
                return;
            }
            isOpen = false;
            HideChildren();
            if (onFadeOutComplete != null)
            {
                try
                {
                    onFadeOutComplete();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }

        private void HideChildren()
        {
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.SetActive(false);
                    hiddenChildren.Add(child.gameObject);
                }
            }
        }

        private void ShowUpToHere(Transform t)
        {
            while (t != null && t != transform)
            {
                t.gameObject.SetActive(true);
                t = t.parent;
            }
        }

        /// <summary>Finds (by child name containing "Name"/"Story") or makes the Texts, and the Writer.</summary>
        private void EnsureParts()
        {
            if (storyText == null || nameText == null)
            {
                foreach (Text text in GetComponentsInChildren<Text>(true))
                {
                    string n = text.gameObject.name.ToLowerInvariant();
                    if (storyText == null && n.Contains("story"))
                    {
                        storyText = text;
                    }
                    else if (nameText == null && n.Contains("name"))
                    {
                        nameText = text;
                    }
                }
                if (storyText == null)
                {
                    storyText = NewText("StoryText");
                }
                if (nameText == null)
                {
                    nameText = NewText("NameText");
                }
            }
            if (writer == null)
            {
                writer = GetComponent<Writer>();
                if (writer == null)
                {
                    writer = gameObject.AddComponent<Writer>();
                }
            }
            if (writer.targetTextObject == null)
            {
                writer.targetTextObject = storyText.gameObject;
            }
        }

        private Text NewText(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(transform, false);
            go.SetActive(isOpen);
            if (!isOpen)
            {
                hiddenChildren.Add(go);
            }
            return go.AddComponent<Text>();
        }
    }
}
