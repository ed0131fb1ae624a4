// Stand-in for Unity's UI, event system and UnityEvent: the widgets keep the state the game's
// scripts set and read; Button clicks and drags come from the example's commands. The empty
// namespaces below exist so that the scripts' using directives resolve.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.AI { }
namespace UnityEngine.Serialization { }

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public struct UIVertex { public Vector3 position; }
    public struct TextGenerationSettings { public Vector2 generationExtents; }

    /// <summary>Lays text out as one line of fixed-width characters, four vertices each.</summary>
    public class TextGenerator
    {
        public const float CharWidth = 10f;
        readonly List<UIVertex> vertices = new List<UIVertex>();
        public TextGenerator(int initialCapacity) { }
        public IList<UIVertex> verts => vertices;
        public int vertexCount => vertices.Count;
        /// <summary>
        /// Reads only the width of the extents and always returns true; Unity's generator lays text
        /// out by font, size and the other settings.
        /// </summary>
        public bool Populate(string str, TextGenerationSettings settings)
        {
            vertices.Clear();
            float left = -settings.generationExtents.x / 2;
            for (int i = 0; i < str.Length; i++)
                foreach (var (dx, dy) in new[] { (0f, 0f), (1f, 0f), (1f, 1f), (0f, 1f) })
                    vertices.Add(new UIVertex { position = new Vector3(left + (i + dx) * CharWidth, dy * CharWidth, 0) });
            return true;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string textValue = "";
        public string text { get => textValue; set => textValue = value ?? ""; }
        public bool supportRichText = true;
        public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings { generationExtents = extents };
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        [NonSerialized] ButtonClickedEvent clicked = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => clicked;
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class LayoutElement : MonoBehaviour
    {
        public float preferredWidth = -1, preferredHeight = -1, flexibleWidth = -1, flexibleHeight = -1;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        /// <summary>
        /// Only stores the cell size; unlike Unity, children are never arranged in a grid.
        /// </summary>
        public Vector2 cellSize = new Vector2(100, 100);
    }

    public class VerticalLayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
        public float spacing;
        /// <summary>
        /// Both flags are ignored by PlaceAll, which keeps each child's size; in Unity these flags
        /// let the group resize its children.
        /// </summary>
        public bool childControlWidth = true, childControlHeight = true;

        /// <summary>Places the active children top to bottom in sibling order, each at its height.</summary>
        internal static void PlaceAll()
        {
            foreach (VerticalLayoutGroup group in Engine.Live<VerticalLayoutGroup>())
            {
                if (!group.isActiveAndEnabled) continue;
                var rt = (RectTransform)group.transform;
                float y = rt.rect.yMax - group.padding.top;
                foreach (Transform child in rt)
                {
                    if (!child.gameObject.activeSelf) continue;
                    LayoutElement le = child.GetComponent<LayoutElement>();
                    float h = le != null && le.preferredHeight >= 0 ? le.preferredHeight : ((RectTransform)child).sizeDelta.y;
                    // Only the vertical place is set; Unity's group also places children across by
                    // padding and alignment.
                    child.localPosition = new Vector3(child.localPosition.x, y - h / 2, child.localPosition.z);
                    y -= h + group.spacing;
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        void OnEnable() => current = this;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
