// Stand-in for Unity's uGUI (UnityEngine.UI), UnityEngine.Events and RectTransform/CanvasGroup: they hold what is set on them.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// rect keeps whatever is set here; Unity's is read-only and computed.
    /// </summary>
    public class RectTransform : Transform { public Rect rect { get; set; } }
    public class CanvasGroup : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [System.Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour { public Color color = Color.white; }
    public abstract class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic { public Sprite sprite; }
    public class Text : MaskableGraphic { public string text = ""; }
    public class Selectable : UIBehaviour { }

    public class Button : Selectable, IPointerClickHandler
    {
        [System.Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// Fires on any click; Unity's Button acts only on left clicks when it is active and
        /// interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }
}
