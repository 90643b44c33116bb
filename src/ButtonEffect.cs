using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shrinks the button while it is pressed and gives it back its size on release.
/// </summary>
public class ButtonEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    private Vector3 scale;

    void Awake() {
        scale = transform.localScale;
    }

    public void OnPointerDown(PointerEventData eventData) {
        transform.localScale = scale * 0.9f;
    }

    public void OnPointerUp(PointerEventData eventData) {
        transform.localScale = scale;
    }
}
