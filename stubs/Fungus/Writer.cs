// Stands in for Fungus's Writer: writes (tag-processed) text into a Text and waits for input to go on.
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{
    public class Writer : MonoBehaviour
    {
        /// <summary>The object whose Text is written to; this object when not set.</summary>
        public GameObject targetTextObject;

        private bool isWriting;
        private bool isWaitingForInput;
        private bool stopRequested;

        private static readonly Regex tagPattern = new Regex(@"\{(/?)(\w+)(=([^}]*))?\}");

        public bool IsWaitingForInput
        {
            get { return isWaitingForInput; }
        }

        /// <summary>
        /// Writes content at once (custom tags applied, Fungus text tags turned into rich text),
        /// then with waitForInput waits for OnNextLineEvent, then calls onComplete. Stop ends it
        /// without onComplete. Like any iterator, it does nothing unless run as a coroutine.
        /// </summary>
        public virtual IEnumerator Write(string content, bool clear, bool waitForInput, bool stopAudio, AudioClip audioClip, Action onComplete)
        {
            Text text = TargetText();
            if (text == null)
            {
                Debug.LogWarning("Writer on " + gameObject.name + " has no Text to write to");
                yield break;
            }
            stopRequested = false;
            isWriting = true;
            AudioSource source = GetComponent<AudioSource>();
            if (source != null)
            {
                if (stopAudio)
                {
                    source.Stop();
                }
                if (audioClip != null)
                {
                    source.PlayOneShot(audioClip);
                }
            }
            text.text = (clear ? "" : text.text) + Format(content);
            isWriting = false;
            if (waitForInput)
            {
                isWaitingForInput = true;
                while (isWaitingForInput && !stopRequested)
                {
                    yield return null;
                }
                isWaitingForInput = false;
            }
            if (stopRequested)
            {
                yield break;
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>The player asked for the next line: a waiting Write goes on.</summary>
        public virtual void OnNextLineEvent()
        {
            isWaitingForInput = false;
        }

        public virtual void Stop()
        {
            if (isWriting || isWaitingForInput)
            {
                stopRequested = true;
            }
        }

        /// <summary>Custom tags replaced; {b} {i} {color=..} {size=..} become rich text; timing/effect tags are dropped.</summary>
        public static string Format(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            text = CustomTag.Apply(text);
            return tagPattern.Replace(text, m =>
            {
                bool close = m.Groups[1].Value == "/";
                string tag = m.Groups[2].Value.ToLowerInvariant();
                switch (tag)
                {
                    case "b":
                    case "i":
                        return close ? "</" + tag + ">" : "<" + tag + ">";
                    case "color":
                    case "size":
                        return close ? "</" + tag + ">" : "<" + tag + "=" + m.Groups[4].Value + ">";
                    case "w":
                    case "wi":
                    case "wc":
                    case "wp":
                    case "c":
                    case "x":
                    case "s":
                    case "wvo":
                    case "vpunch":
                    case "hpunch":
                    case "punch":
                    case "flash":
                    case "audio":
                    case "audioloop":
                    case "audiopause":
                    case "audiostop":
                        return "";
                    default:
                        return m.Value;
                }
            });
        }

        private Text TargetText()
        {
            GameObject target = targetTextObject != null ? targetTextObject : gameObject;
            return target.GetComponent<Text>();
        }
    }
}
