using System.Collections.Generic;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A list driven from Lua that scrolls down. Its items are copies of the template gridItem, laid out
/// under content in columnsCount columns, and only the rows that can be seen in scrollRect have items:
/// when rows leave the view their items are hidden and used again for the rows that come in.
/// Positions are local: an item's row goes down from 0, and Content's localPosition.y is how far the
/// list is scrolled.
/// </summary>
public class UIListBase : LuaBaseView
{
    /// <summary>
    /// The scroll view; its viewport is the part of the list that can be seen.
    /// </summary>
    public ScrollRect scrollRect;
    /// <summary>
    /// Where the items are made: the template's parent.
    /// </summary>
    public Transform content;
    /// <summary>
    /// The scroll view's content: moved to scroll and sized to hold every row. Usually content
    /// itself; the template may sit deeper.
    /// </summary>
    public Transform Content;
    /// <summary>
    /// The index of the selected item, -1 for none.
    /// </summary>
    public int selectIndex = -1;
    /// <summary>
    /// When true, a click on the item that is already selected does nothing.
    /// </summary>
    public bool isOneSelect;
    /// <summary>
    /// The items shown now, keyed by their index.
    /// </summary>
    public Dictionary<string, UIListItemBase> itemList = new Dictionary<string, UIListItemBase>();
    /// <summary>
    /// The data entries, one per index.
    /// </summary>
    public List<UIListItemData> itemDataList = new List<UIListItemData>();
    /// <summary>
    /// When true, the SetData forms without a flag add to the entries instead of replacing them.
    /// </summary>
    public bool isSubjoinItem;
    /// <summary>
    /// When true, every entry gets its own item, all made at once, and none is used again.
    /// </summary>
    public bool IsInitAll;
    /// <summary>
    /// The first and the last index shown.
    /// </summary>
    public int ShowMinIndex;
    public int ShowMaxIndex = -1;
    /// <summary>
    /// The size of one item, read from the template.
    /// </summary>
    public Vector2 itemSize;
    /// <summary>
    /// The rows the viewport shows; 0 works it out from the viewport's height.
    /// </summary>
    public int rollCount;
    /// <summary>
    /// The items in a row; 0 puts as many as the viewport's width holds.
    /// </summary>
    public int columnsCount;
    public GameObject gridItem;
    /// <summary>
    /// Called with (item, index) when an item is selected.
    /// </summary>
    public LuaFunction onListItemClick;
    /// <summary>
    /// Called with (item, index) to fill an item that comes into view or whose entry changed.
    /// </summary>
    public LuaFunction setDataFun;

    /// <summary>
    /// Items made and not shown now, kept to be used again.
    /// </summary>
    List<UIListItemBase> freeItems = new List<UIListItemBase>();

    public int count
    {
        get { return itemDataList.Count; }
    }

    /// <summary>
    /// The most items the list makes: one per entry with IsInitAll, otherwise enough for the rows
    /// seen and one row more, as a row goes half out at the top while the next comes half in.
    /// </summary>
    public int maxCount
    {
        get { return IsInitAll ? count : Mathf.Min(count, (rollCount + 1) * columnsCount); }
    }

    /// <summary>
    /// Scrolling makes and fills items (SetInitState calls this).
    /// </summary>
    public void StartCreate()
    {
        scrollRect.onValueChanged.RemoveListener(OnValueChanged);
        scrollRect.onValueChanged.AddListener(OnValueChanged);
    }

    /// <summary>
    /// Scrolling no longer makes or fills items; the items shown stay as they are.
    /// </summary>
    public void StopCreate()
    {
        scrollRect.onValueChanged.RemoveListener(OnValueChanged);
    }

    /// <summary>
    /// scroll is the object with the ScrollRect. Columns and rows of 0 are worked out from the
    /// viewport (see ScrollRectSize).
    /// </summary>
    public void SetInitState(LuaFunction dataFun, GameObject item, GameObject scroll, int columns = 0, int rows = 0, bool oneSelect = false, bool initAll = false)
    {
        setDataFun = dataFun;
        gridItem = item;
        scrollRect = scroll.GetComponent<ScrollRect>();
        Content = scrollRect.content;
        content = gridItem.transform.parent != null ? gridItem.transform.parent : Content;
        columnsCount = columns;
        rollCount = rows;
        isOneSelect = oneSelect;
        IsInitAll = initAll;
        InitGridItem();
        ScrollRectSize();
        StartCreate();
    }

    /// <summary>
    /// Moves Content to pos and shows the items seen there.
    /// </summary>
    public void SetContentPos(Vector3 pos)
    {
        Content.localPosition = pos;
        ShowFrom(pos.y);
    }

    /// <summary>
    /// Makes Content as tall as the rows of all entries.
    /// </summary>
    public void SetGridCount()
    {
        RectTransform rect = (RectTransform)Content;
        int rows = (count + columnsCount - 1) / columnsCount;
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, rows * itemSize.y);
    }

    /// <summary>
    /// Takes the item size from the template and hides the template.
    /// </summary>
    public void InitGridItem()
    {
        itemSize = ((RectTransform)gridItem.transform).sizeDelta;
        gridItem.SetActive(false);
    }

    /// <summary>
    /// Shows an item for each index from first to last that has none yet, using a hidden item
    /// before making one, and fills it through setDataFun.
    /// </summary>
    public void CreateTheItem(int first, int last)
    {
        for (int index = first; index <= last; index++)
        {
            string key = index.ToString();
            if (itemList.ContainsKey(key))
            {
                continue;
            }
            UIListItemBase item;
            if (freeItems.Count > 0)
            {
                item = freeItems[freeItems.Count - 1];
                freeItems.RemoveAt(freeItems.Count - 1);
            }
            else
            {
                item = MakeItem();
            }
            item.gameObject.SetActive(true);
            item.index = index;
            item.data = itemDataList[index];
            item.transform.localPosition = new Vector3(index % columnsCount * itemSize.x, -(index / columnsCount) * itemSize.y, 0);
            itemList.Add(key, item);
            if (setDataFun != null)
            {
                setDataFun.Call(item, index);
            }
        }
    }

    /// <summary>
    /// A copy of the template under content whose Button selects it.
    /// </summary>
    UIListItemBase MakeItem()
    {
        GameObject go = Instantiate(gridItem, content);
        UIListItemBase item = go.GetComponent<UIListItemBase>();
        if (item == null)
        {
            item = go.AddComponent<UIListItemBase>();
        }
        Button button = go.GetComponent<Button>();
        if (button == null)
        {
            button = go.AddComponent<Button>();
        }
        // The item is read when clicked, as it shows another index after being used again.
        button.onClick.AddListener(() => ClickItem(item));
        return item;
    }

    /// <summary>
    /// Selects the item and tells Lua, unless isOneSelect and it is selected already.
    /// </summary>
    void ClickItem(UIListItemBase item)
    {
        if (isOneSelect && item.index == selectIndex)
        {
            return;
        }
        selectIndex = item.index;
        if (onListItemClick != null)
        {
            onListItemClick.Call(item, item.index);
        }
    }

    /// <summary>
    /// Replaces the entries with dataCount new ones, or adds them when isSubjoinItem is set.
    /// </summary>
    public void SetData(int dataCount)
    {
        SetData(dataCount, isSubjoinItem);
    }

    /// <summary>
    /// Replaces the entries with a copy of dataList, or adds them when isSubjoinItem is set.
    /// </summary>
    public void SetData(List<UIListItemData> dataList)
    {
        SetData(dataList, isSubjoinItem);
    }

    /// <summary>
    /// With subjoin the entries are added at the end: the list stays where it is and only indices
    /// that come into view are filled. Otherwise they replace the old ones: the selection is
    /// cleared, the list goes back to the top and every item seen is filled.
    /// </summary>
    public void SetData(List<UIListItemData> dataList, bool subjoin)
    {
        if (subjoin)
        {
            itemDataList.AddRange(dataList);
            SetGridCount();
            ShowFrom(Content.localPosition.y);
            return;
        }
        itemDataList = new List<UIListItemData>(dataList);
        selectIndex = -1;
        PutBack(0, int.MaxValue);
        SetGridCount();
        SetContentPos(new Vector3(Content.localPosition.x, 0, 0));
    }

    /// <summary>
    /// As SetData with a list, with dataCount new entries.
    /// </summary>
    public void SetData(int dataCount, bool subjoin)
    {
        List<UIListItemData> dataList = new List<UIListItemData>();
        for (int i = 0; i < dataCount; i++)
        {
            dataList.Add(new UIListItemData());
        }
        SetData(dataList, subjoin);
    }

    /// <summary>
    /// Replaces the entries with a copy of dataList but keeps the list where it is (as far as the
    /// new rows reach) and the selection; every item seen is filled again.
    /// </summary>
    public void ModifyListData(List<UIListItemData> dataList)
    {
        itemDataList = new List<UIListItemData>(dataList);
        PutBack(0, int.MaxValue);
        SetGridCount();
        SetContentPos(new Vector3(Content.localPosition.x, Mathf.Min(Content.localPosition.y, ScrollRange()), 0));
    }

    /// <summary>
    /// The entries from first to last changed: the items seen among them are filled again. With
    /// moveTo the list first moves to show first.
    /// </summary>
    public void UpdateData(int first, int last, bool moveTo)
    {
        PutBack(first, last);
        float y = moveTo ? RowTop(first) : Content.localPosition.y;
        SetContentPos(new Vector3(Content.localPosition.x, y, 0));
    }

    /// <summary>
    /// Moves the list so that index's row is at the top (or the list at its end), then selects
    /// that item as a click does.
    /// </summary>
    public void SelectTargetItem(int index)
    {
        SetContentPos(new Vector3(Content.localPosition.x, RowTop(index), 0));
        ClickItem(itemList[index.ToString()]);
    }

    /// <summary>
    /// Works out from the viewport's size the columns and the rows seen, where they are 0.
    /// </summary>
    public void ScrollRectSize()
    {
        Rect view = scrollRect.viewport.rect;
        if (columnsCount <= 0)
        {
            columnsCount = Mathf.Max(1, Mathf.FloorToInt(view.width / itemSize.x));
        }
        if (rollCount <= 0)
        {
            rollCount = Mathf.CeilToInt(view.height / itemSize.y);
        }
    }

    /// <summary>
    /// The scroll handler: position is the normalized scroll position, y 1 at the top and 0 at the
    /// end, as the ScrollRect gives it or as a Lua script chooses it.
    /// </summary>
    public void OnValueChanged(Vector2 position)
    {
        ShowFrom((1 - position.y) * ScrollRange());
    }

    /// <summary>
    /// Clears the entries and the selection, moves the list to the top and hides its items.
    /// </summary>
    public void ResetData()
    {
        ResetData(false);
    }

    /// <summary>
    /// As ResetData(); with destroyItems the items made are destroyed too.
    /// </summary>
    public void ResetData(bool destroyItems)
    {
        itemDataList.Clear();
        selectIndex = -1;
        PutBack(0, int.MaxValue);
        SetGridCount();
        SetContentPos(new Vector3(Content.localPosition.x, 0, 0));
        if (destroyItems)
        {
            foreach (UIListItemBase item in freeItems)
            {
                Destroy(item.gameObject);
            }
            freeItems.Clear();
        }
    }

    /// <summary>
    /// How far the list scrolls: the part of Content the viewport cannot show.
    /// </summary>
    float ScrollRange()
    {
        return Mathf.Max(0, ((RectTransform)Content).sizeDelta.y - scrollRect.viewport.rect.height);
    }

    /// <summary>
    /// The scroll that puts index's row at the top, no further than the end.
    /// </summary>
    float RowTop(int index)
    {
        return Mathf.Min(index / columnsCount * itemSize.y, ScrollRange());
    }

    /// <summary>
    /// Works out the indices seen when the list is scrolled by top, hides the items of the others
    /// and shows the missing ones.
    /// </summary>
    void ShowFrom(float top)
    {
        if (IsInitAll)
        {
            ShowMinIndex = 0;
            ShowMaxIndex = count - 1;
        }
        else
        {
            int firstRow = Mathf.Max(0, Mathf.FloorToInt(top / itemSize.y));
            // The last row seen is the one the viewport's bottom edge cuts.
            int lastRow = Mathf.CeilToInt((top + scrollRect.viewport.rect.height) / itemSize.y - 0.01f) - 1;
            ShowMinIndex = firstRow * columnsCount;
            ShowMaxIndex = Mathf.Min(count, (lastRow + 1) * columnsCount) - 1;
        }
        PutBack(0, ShowMinIndex - 1);
        PutBack(ShowMaxIndex + 1, int.MaxValue);
        CreateTheItem(ShowMinIndex, ShowMaxIndex);
    }

    /// <summary>
    /// Hides the shown items whose index is from first to last and keeps them to be used again.
    /// </summary>
    void PutBack(int first, int last)
    {
        foreach (UIListItemBase item in new List<UIListItemBase>(itemList.Values))
        {
            if (item.index >= first && item.index <= last)
            {
                item.gameObject.SetActive(false);
                itemList.Remove(item.index.ToString());
                freeItems.Add(item);
            }
        }
    }
}
