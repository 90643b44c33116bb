using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The one pointer listener on an object: pointer click, down, up, drag, end-drag and enter call
/// the delegates set on it.
/// </summary>
public class EventTriggerListener : EventTrigger {
    public delegate void VoidDelegate(GameObject go);
    public delegate void PointerDelegate(PointerEventData eventData);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;
    public VoidDelegate onEnter;
    public PointerDelegate onDrag;
    public PointerDelegate onEndDrag;
    private string audioName;
    private int audioType;
    private bool isPlay;

    /// <summary>
    /// Adds the listener on first use. The sound of the last call is the one a click plays, at full
    /// volume, when isPlay is true.
    /// </summary>
    public static EventTriggerListener Get(GameObject go, string audioName, int audioType, bool isPlay) {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) {
            listener = go.AddComponent<EventTriggerListener>();
        }
        listener.audioName = audioName;
        listener.audioType = audioType;
        listener.isPlay = isPlay;
        return listener;
    }

    /// <summary>
    /// Plays the sound only for a click that something listens to.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData) {
        if (onClick == null) return;
        if (isPlay) {
            AppFacade.Instance.GetManager<SoundManager>(ManagerName.Sound).PlayAudio(audioName, audioType, 10000);
        }
        onClick(gameObject);
    }

    public override void OnPointerDown(PointerEventData eventData) {
        if (onDown != null) onDown(gameObject);
    }

    public override void OnPointerUp(PointerEventData eventData) {
        if (onUp != null) onUp(gameObject);
    }

    public override void OnPointerEnter(PointerEventData eventData) {
        if (onEnter != null) onEnter(gameObject);
    }

    public override void OnDrag(PointerEventData eventData) {
        if (onDrag != null) onDrag(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData) {
        if (onEndDrag != null) onEndDrag(eventData);
    }
}
