/// <summary>
/// One data entry of a UIListBase. The list keeps one per index in itemDataList and hands the entry
/// of an index to the item that shows it.
/// </summary>
public class UIListItemData
{
}
