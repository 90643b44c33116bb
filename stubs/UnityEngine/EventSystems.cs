// Stand-in for Unity's event system: pointer data, handler interfaces, EventTrigger, ExecuteEvents (UnityEngine.EventSystems).
using System;

namespace UnityEngine.EventSystems;

public abstract partial class UIBehaviour : MonoBehaviour
{
    protected virtual void OnEnable() { }
}

public partial class EventSystem : UIBehaviour
{
    /// <summary>
    /// Nothing sets it, so it is always null in this stub; in Unity it is the scene's active
    /// EventSystem.
    /// </summary>
    public static EventSystem current { get; }
}

public partial class BaseEventData
{
    /// <summary>
    /// The event system argument is ignored here, while Unity's event data keeps a reference to it.
    /// </summary>
    public BaseEventData(EventSystem eventSystem) { }
}

public partial class PointerEventData : BaseEventData
{
    public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
}

public interface IEventSystemHandler { }
public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

public partial class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler,
    IPointerEnterHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// These handlers do nothing in this stub; Unity's EventTrigger runs the callbacks registered
    /// in its triggers list for each event.
    /// </summary>
    public virtual void OnPointerClick(PointerEventData eventData) { }
    public virtual void OnPointerDown(PointerEventData eventData) { }
    public virtual void OnPointerUp(PointerEventData eventData) { }
    public virtual void OnPointerEnter(PointerEventData eventData) { }
    public virtual void OnDrag(PointerEventData eventData) { }
    public virtual void OnEndDrag(PointerEventData eventData) { }
}

public static partial class ExecuteEvents
{
    public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

    public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);
    public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);
    public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp((PointerEventData)d);
    public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter((PointerEventData)d);
    public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag((PointerEventData)d);
    public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag((PointerEventData)d);

    // Sends the event to every active and enabled handler on target, as the event system does;
    // a handler's exception is logged. True when some handler got it.
    public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
    {
        if (target == null) return false;
        bool handled = false;
        foreach (Component c in target.GetComponents<Component>())
        {
            if (c is not T handler || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
            handled = true;
            try { functor(handler, eventData); }
            catch (Exception e) { Debug.LogException(e); }
        }
        return handled;
    }
}
