// Stands in for Fungus's MenuDialog: one button per choice, named by its text; a click runs the choice.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{
    public class MenuDialog : MonoBehaviour
    {
        private static MenuDialog activeMenuDialog;

        /// <summary>The active menu dialog: the last used, else one in the scene, else a new one.</summary>
        public static MenuDialog GetMenuDialog()
        {
            if (activeMenuDialog != null)
            {
                return activeMenuDialog;
            }
            foreach (GameObject root in Engine.Roots())
            {
                MenuDialog found = root.GetComponentInChildren<MenuDialog>(true);
                if (found != null)
                {
                    activeMenuDialog = found;
                    return found;
                }
            }
            activeMenuDialog = new GameObject("MenuDialog").AddComponent<MenuDialog>();
            return activeMenuDialog;
        }

        public virtual void SetActive(bool state)
        {
            gameObject.SetActive(state);
        }

        /// <summary>Hides every choice button (they are reused by later choices).</summary>
        public virtual void Clear()
        {
            foreach (Button button in GetComponentsInChildren<Button>(true))
            {
                button.onClick.RemoveAllListeners();
                button.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows a button named text (a hidden child button reused, else a new one with a Text
        /// child). A click clears and hides the menu, lets the say dialog close, then runs action.
        /// </summary>
        public virtual bool AddOption(string text, bool interactable, Action action)
        {
            SetActive(true);
            Button button = null;
            foreach (Button b in GetComponentsInChildren<Button>(true))
            {
                if (!b.gameObject.activeSelf)
                {
                    button = b;
                    break;
                }
            }
            if (button == null)
            {
                GameObject go = new GameObject(text);
                go.transform.SetParent(transform, false);
                button = go.AddComponent<Button>();
                GameObject label = new GameObject("Text");
                label.transform.SetParent(go.transform, false);
                label.AddComponent<Text>();
            }
            button.gameObject.name = text;
            button.gameObject.SetActive(true);
            button.interactable = interactable;
            Text caption = button.GetComponentInChildren<Text>(true);
            if (caption != null)
            {
                caption.text = text;
            }
            button.transform.SetAsLastSibling();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => Choose(action));
            return true;
        }

        private void Choose(Action action)
        {
            Clear();
            SetActive(false);
            if (SayDialog.ActiveSayDialog != null)
            {
                SayDialog.ActiveSayDialog.FadeWhenDone();
            }
            if (action == null)
            {
                return;
            }
            try
            {
                action();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }
    }
}
