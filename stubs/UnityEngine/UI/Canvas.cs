// Stand-in for Unity's UI core in namespace UnityEngine: Canvas, CanvasGroup, CanvasRenderer and text enums.
using System;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1
    }

    public enum VerticalWrapMode
    {
        Truncate = 0,
        Overflow = 1
    }

    [Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        public int horizontal
        {
            get { return left + right; }
        }

        public int vertical
        {
            get { return top + bottom; }
        }
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public float planeDistance = 100f;
        public int sortingOrder;
        public bool overrideSorting;
        public bool pixelPerfect;
        public float scaleFactor = 1f;
        public float referencePixelsPerUnit = 100f;
        public string sortingLayerName = "Default";
        public int targetDisplay;

        public bool isRootCanvas
        {
            get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; }
        }

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                Transform t = transform.parent;
                while (t != null)
                {
                    Canvas c = t.GetComponent<Canvas>();
                    if (c != null)
                    {
                        root = c;
                    }
                    t = t.parent;
                }
                return root;
            }
        }

        public static void ForceUpdateCanvases()
        {
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public sealed class CanvasRenderer : Component
    {
        private Color color = Color.white;
        private float fadeFrom = 1f;
        private float fadeTo = 1f;
        private float fadeStart;
        private float fadeDuration;
        private bool fadeUnscaled;
        public bool cull;

        public void SetColor(Color c)
        {
            color = c;
        }

        public Color GetColor()
        {
            return color;
        }

        public void SetAlpha(float a)
        {
            fadeFrom = a;
            fadeTo = a;
            fadeDuration = 0f;
        }

        // The alpha reached now by a Graphic.CrossFadeAlpha fade (linear over its duration).
        public float GetAlpha()
        {
            if (fadeDuration <= 0f)
            {
                return fadeTo;
            }
            float now = fadeUnscaled ? Time.unscaledTime : Time.time;
            return Mathf.Lerp(fadeFrom, fadeTo, (now - fadeStart) / fadeDuration);
        }

        internal void FadeAlpha(float target, float duration, bool unscaled)
        {
            fadeFrom = GetAlpha();
            fadeTo = target;
            fadeUnscaled = unscaled;
            fadeStart = unscaled ? Time.unscaledTime : Time.time;
            fadeDuration = duration;
        }

        public void Clear()
        {
        }
    }
}
