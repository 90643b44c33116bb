// Stand-in for Unity's UI components: graphics, text, selectables, scroll and layout (UnityEngine.UI).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

// A graphic's mesh is rebuilt by OnPopulateMesh in the frame after SetVerticesDirty (or OnEnable).
public abstract partial class Graphic : UIBehaviour
{
    static Material defaultMaterial_;
    [SerializeField] Color m_Color = Color.white;
    [SerializeField] Material m_Material;
    internal bool dirty = true;

    public static Material defaultGraphicMaterial => defaultMaterial_ != null ? defaultMaterial_ : defaultMaterial_ = new Material("Default UI Material");
    /// <summary>
    /// This setter marks the vertices dirty on every set, even to the same colour; Unity's
    /// Graphic.color does that only when the colour changes.
    /// </summary>
    public virtual Color color { get => m_Color; set { m_Color = value; SetVerticesDirty(); } }
    public virtual Material material { get => m_Material != null ? m_Material : defaultGraphicMaterial; set => m_Material = value; }
    public RectTransform rectTransform => transform as RectTransform;
    // Stand-in only: the mesh that the last rebuild filled, for reading back what was drawn.
    public VertexHelper builtMesh { get; private set; }

    public virtual void SetVerticesDirty() => dirty = true;
    protected override void OnEnable() => SetVerticesDirty();
    protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();

    internal void Rebuild()
    {
        dirty = false;
        var vh = new VertexHelper();
        OnPopulateMesh(vh);
        builtMesh = vh;
    }
}

public abstract partial class MaskableGraphic : Graphic { }

public partial class Image : MaskableGraphic
{
    [SerializeField] Sprite m_Sprite;
    public Sprite sprite { get => m_Sprite; set { m_Sprite = value; SetVerticesDirty(); } }
}

public partial class Text : MaskableGraphic
{
    [SerializeField] Font m_Font;
    [SerializeField] int m_FontSize = 14;
    [SerializeField] TextAnchor m_Alignment;
    [SerializeField] HorizontalWrapMode m_HorizontalOverflow;
    [SerializeField] VerticalWrapMode m_VerticalOverflow;

    public Font font { get => m_Font; set => m_Font = value; }
    /// <summary>
    /// Unity's Text.fontSize setter also marks vertices and layout dirty when the size changes;
    /// this stub only stores the value.
    /// </summary>
    public int fontSize { get => m_FontSize; set => m_FontSize = value; }
    public TextAnchor alignment { get => m_Alignment; set => m_Alignment = value; }
    public HorizontalWrapMode horizontalOverflow { get => m_HorizontalOverflow; set => m_HorizontalOverflow = value; }
    public VerticalWrapMode verticalOverflow { get => m_VerticalOverflow; set => m_VerticalOverflow = value; }
}

public partial class Shadow : UIBehaviour
{
    [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
    public Color effectColor { get => m_EffectColor; set => m_EffectColor = value; }
}

public partial class Button : UIBehaviour, IPointerClickHandler
{
    [Serializable] public partial class ButtonClickedEvent : UnityEvent { }
    [SerializeField] ButtonClickedEvent m_OnClick = new();
    public ButtonClickedEvent onClick => m_OnClick;

    /// <summary>
    /// Unity's Button also ignores clicks that are not made with the left button or that come while
    /// it is not interactable; this stub checks neither and ignores eventData.
    /// </summary>
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (isActiveAndEnabled) m_OnClick.Invoke();
    }
}

public partial class Toggle : UIBehaviour, IPointerClickHandler
{
    [Serializable] public partial class ToggleEvent : UnityEvent<bool> { }
    [SerializeField] bool m_IsOn;
    public ToggleEvent onValueChanged = new();

    // Setting a new value raises onValueChanged; setting the same value does nothing.
    public bool isOn
    {
        get => m_IsOn;
        set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (isActiveAndEnabled) isOn = !isOn;
    }
}

public partial class Slider : UIBehaviour { }
public partial class Scrollbar : UIBehaviour { }

public partial class InputField : UIBehaviour
{
    [Serializable] public partial class OnChangeEvent : UnityEvent<string> { }
    [SerializeField] string m_Text = "";
    [SerializeField] OnChangeEvent m_OnValueChanged = new();
    public OnChangeEvent onValueChanged => m_OnValueChanged;
    public string text
    {
        get => m_Text;
        set { value ??= ""; if (m_Text == value) return; m_Text = value; m_OnValueChanged.Invoke(value); }
    }
}

public partial class ScrollRect : UIBehaviour
{
    [Serializable] public partial class ScrollRectEvent : UnityEvent<Vector2> { }
    [SerializeField] RectTransform m_Content;
    [SerializeField] RectTransform m_Viewport;
    [SerializeField] ScrollRectEvent m_OnValueChanged = new();
    Vector2 normalized = new Vector2(0, 1);

    public RectTransform content { get => m_Content; set => m_Content = value; }
    public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
    public ScrollRectEvent onValueChanged => m_OnValueChanged;

    // (0, 1) is the top left. A change moves the content over the part that the viewport hides
    // (sizes from sizeDelta) and raises onValueChanged.
    public Vector2 normalizedPosition
    {
        get => normalized;
        // Unity's ScrollRect raises onValueChanged later, in LateUpdate, once the content has
        // moved; this stub raises it inside the setter.
        set
        {
            if (value.Equals(normalized)) return;
            normalized = value;
            RectTransform view = m_Viewport != null ? m_Viewport : rectTransform;
            if (m_Content != null && view != null)
            {
                Vector2 hidden = m_Content.sizeDelta - view.sizeDelta;
                Vector3 p = m_Content.localPosition;
                m_Content.localPosition = new Vector3(-value.x * Mathf.Max(0, hidden.x), (1 - value.y) * Mathf.Max(0, hidden.y), p.z);
            }
            m_OnValueChanged.Invoke(value);
        }
    }
    public float verticalNormalizedPosition { get => normalized.y; set => normalizedPosition = new Vector2(normalized.x, value); }
    RectTransform rectTransform => transform as RectTransform;
}

public partial class GridLayoutGroup : UIBehaviour { }

public partial class ContentSizeFitter : UIBehaviour { }
public partial class LayoutElement : UIBehaviour { }

public partial struct UIVertex
{
    public Vector3 position;
}

public partial class VertexHelper
{
    readonly List<UIVertex> verts = new();
    readonly List<int> indices = new();

    public void Clear() { verts.Clear(); indices.Clear(); }
    /// <summary>
    /// The colour and uv0 are dropped here, unlike Unity's VertexHelper, which keeps them with each
    /// vertex.
    /// </summary>
    public void AddVert(Vector3 position, Color32 color, Vector2 uv0) => verts.Add(new UIVertex { position = position });
    public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }
    // Three vertices per triangle, in triangle order.
    public void GetUIVertexStream(List<UIVertex> stream)
    {
        stream.Clear();
        foreach (int i in indices) stream.Add(verts[i]);
    }
}
