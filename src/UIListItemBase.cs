using UnityEngine;

/// <summary>
/// One item of a UIListBase, made from the list's template. An item is used again for other indices
/// as the list scrolls, so index and data always tell what it shows now.
/// </summary>
public class UIListItemBase : MonoBehaviour
{
    public int index;
    public UIListItemData data;
}
