// Stand-in for Unity's UI graphics: Graphic, MaskableGraphic, Text, Image, RawImage. Nothing is drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        protected Color m_Color = Color.white;
        [SerializeField]
        protected Material m_Material;
        [SerializeField]
        private bool m_RaycastTarget = true;

        public static Material defaultGraphicMaterial
        {
            get { return null; }
        }

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public virtual Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public virtual Material materialForRendering
        {
            get { return m_Material; }
        }

        public virtual Texture mainTexture
        {
            get { return null; }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                CanvasRenderer r = GetComponent<CanvasRenderer>();
                return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
            }
        }

        public int depth
        {
            get { return transform.GetSiblingIndex(); }
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            canvasRenderer.FadeAlpha(alpha, duration, ignoreTimeScale);
        }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            canvasRenderer.SetColor(targetColor);
        }

        public virtual void SetAllDirty()
        {
        }

        public virtual void SetVerticesDirty()
        {
        }

        public virtual void SetMaterialDirty()
        {
        }

        public virtual void SetLayoutDirty()
        {
        }

        public virtual void SetNativeSize()
        {
        }

        public virtual void Rebuild(CanvasUpdate update)
        {
        }
    }

    public enum CanvasUpdate
    {
        Prelayout = 0,
        Layout = 1,
        PostLayout = 2,
        PreRender = 3,
        LatePreRender = 4,
        MaxUpdateValue = 5
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
        public bool isMaskingGraphic;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_Text = "";
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle = FontStyle.Normal;
        public TextAnchor alignment = TextAnchor.UpperLeft;
        public bool supportRichText = true;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize = 10;
        public int resizeTextMaxSize = 40;
        public bool alignByGeometry;
        public HorizontalWrapMode horizontalOverflow = HorizontalWrapMode.Wrap;
        public VerticalWrapMode verticalOverflow = VerticalWrapMode.Truncate;
        public float lineSpacing = 1f;

        public Text()
        {
            m_Color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
        }

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public float preferredWidth
        {
            get { return Longest() * fontSize * 0.5f; }
        }

        public float preferredHeight
        {
            get { return m_Text.Split('\n').Length * fontSize * lineSpacing; }
        }

        public float pixelsPerUnit
        {
            get { return 1f; }
        }

        private int Longest()
        {
            int max = 0;
            foreach (string line in m_Text.Split('\n'))
            {
                max = Math.Max(max, line.Length);
            }
            return max;
        }
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        public enum OriginHorizontal
        {
            Left = 0,
            Right = 1
        }

        public enum OriginVertical
        {
            Bottom = 0,
            Top = 1
        }

        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private float m_FillAmount = 1f;
        private Sprite m_OverrideSprite;
        public Type type = Type.Simple;
        public FillMethod fillMethod = FillMethod.Radial360;
        public bool fillClockwise = true;
        public int fillOrigin;
        public bool fillCenter = true;
        public bool preserveAspect;
        public float alphaHitTestMinimumThreshold;
        public bool useSpriteMesh;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public bool hasBorder
        {
            get { return false; }
        }

        public override Texture mainTexture
        {
            get { return overrideSprite == null ? null : overrideSprite.texture; }
        }

        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            if (s != null)
            {
                rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
            }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

        public override Texture mainTexture
        {
            get { return texture; }
        }

        public override void SetNativeSize()
        {
            if (texture != null)
            {
                rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
            }
        }
    }
}
