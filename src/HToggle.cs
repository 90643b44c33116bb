using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A toggle whose graphic shows only when it is on and whose label takes selectColor when on and
/// showColor when off. In a group a click turns it on and the others off; alone a click flips it.
/// </summary>
public class HToggle : MonoBehaviour, IPointerClickHandler {
    private HToggleGroup toggleGroup;
    public Image graphic;
    public Text label;
    public Color showColor;
    public Color selectColor;
    private bool on;

    /// <summary>
    /// Naming a new group joins its toggles, after those that joined before, and leaves the old one.
    /// </summary>
    public HToggleGroup group {
        get { return toggleGroup; }
        set {
            if (value == toggleGroup) return;
            if (toggleGroup != null) toggleGroup.toggles.Remove(this);
            toggleGroup = value;
            if (value != null) value.toggles.Add(this);
        }
    }

    public bool isOn {
        get { return on; }
        set {
            bool changed = on != value;
            on = value;
            if (graphic != null) {
                graphic.enabled = value;
            }
            if (label != null) {
                label.color = value ? selectColor : showColor;
            }
            if (changed && value && group != null) {
                group.NotifyToggleOn(this);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        isOn = group != null || !on;
    }
}
