// Stand-in for Unity's UnityEngine.UI and UnityEngine.EventSystems (not the real engine): the widgets and click events the app uses; nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Image.SetNativeSize also divides by pixels per unit and sets anchorMax to anchorMin,
    /// while this stub copies the sprite rect's pixel size and leaves the anchors as they are.
    /// </summary>
    public class CanvasRenderer
    {
        float alpha = 1f;

        public void SetAlpha(float alpha) => this.alpha = alpha;
        public float GetAlpha() => alpha;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Coroutine fade;

        public Color color { get; set; } = Color.white;
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        // Fades canvasRenderer's alpha linearly over frames; at once for a zero duration or an inactive object.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (fade != null)
            {
                fade.stopped = true;
                fade = null;
            }
            if (duration <= 0f || !isActiveAndEnabled)
            {
                canvasRenderer.SetAlpha(alpha);
                return;
            }
            // The ignoreTimeScale argument is ignored: Fade always advances by Time.deltaTime,
            // whereas Unity's cross-fade uses unscaled time when it is true.
            fade = StartCoroutine(Fade(canvasRenderer.GetAlpha(), alpha, duration));
        }

        IEnumerator Fade(float from, float to, float duration)
        {
            for (float elapsed = 0f; elapsed < duration; )
            {
                yield return null;
                elapsed += Time.deltaTime;
                canvasRenderer.SetAlpha(elapsed >= duration ? to : from + (to - from) * (elapsed / duration));
            }
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;

        public void SetNativeSize()
        {
            if (sprite != null)
            {
                ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public enum EventTriggerType
    {
        PointerClick
    }

    // Host.Tap runs the PointerClick entries of an enabled EventTrigger.
    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; } = new List<Entry>();
    }
}
