using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Keeps one HToggle on at a time. Its toggles are the HToggles below it that name it as their
/// group; a toggle's index is its place among them.
/// </summary>
public class HToggleGroup : MonoBehaviour {
    /// <summary>
    /// Whether a change of selection calls back onValueChanged.
    /// </summary>
    public bool enableBack;
    public UnityEvent<int, GameObject> onValueChanged = new UnityEvent<int, GameObject>();

    /// <summary>
    /// Turns the other toggles off and reports the newly selected one.
    /// </summary>
    public void NotifyToggleOn(HToggle toggle) {
        int index = -1;
        int i = 0;
        foreach (HToggle t in GetComponentsInChildren<HToggle>(true)) {
            if (t.group != this) continue;
            if (t == toggle) {
                index = i;
            } else {
                t.isOn = false;
            }
            i++;
        }
        if (enableBack) {
            onValueChanged.Invoke(index, toggle.gameObject);
        }
    }
}
