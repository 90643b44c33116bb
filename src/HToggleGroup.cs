using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Keeps one HToggle on at a time. Its toggles are the HToggles that name it as their group,
/// wherever they stand; a toggle's index is its place among them, in the order they joined.
/// </summary>
public class HToggleGroup : MonoBehaviour {
    /// <summary>
    /// Whether a change of selection calls back onValueChanged.
    /// </summary>
    public bool enableBack;
    public UnityEvent<int, GameObject> onValueChanged = new UnityEvent<int, GameObject>();
    internal readonly List<HToggle> toggles = new List<HToggle>();

    /// <summary>
    /// Turns the other toggles off and reports the newly selected one.
    /// </summary>
    public void NotifyToggleOn(HToggle toggle) {
        int index = -1;
        int i = 0;
        toggles.RemoveAll(t => t == null);
        foreach (HToggle t in toggles) {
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
