/*
 * Drives a UIListBase from Lua over a 200 by 250 scroll view with a 100 by 100 template, two items
 * per row. It checks which indices get filled, which item objects exist and what selection
 * reports. The script keeps the list, a buffer of filled indices and the last clicked index. take
 * returns the buffer comma-joined and empties it, so each call reports only what its own step
 * filled. The steps run in order, each on the state the last one left.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UIListTests
{
    const string Script = @"
UIListTest = {}
local list, filled, clicked = nil, {}, nil
local function take() local s = table.concat(filled, ','); filled = {}; return s end
function UIListTest.Start(view, template, scroll)
  list = view
  list:SetInitState(function(item, index) filled[#filled + 1] = index end, template, scroll, 2)
  list.onListItemClick = function(item, index) clicked = index end
  list:SetData(100)
  return take(), list.count, list.maxCount
end
function UIListTest.Scroll(y)
  list:OnValueChanged({ x = 0, y = y })
  return take(), list.ShowMinIndex, list.ShowMaxIndex
end
function UIListTest.Select(index)
  list:SelectTargetItem(index)
  return take(), list.selectIndex, clicked
end
function UIListTest.Clicked(oneSelect)
  local c = clicked
  clicked = nil
  list.isOneSelect = oneSelect
  return c, list.selectIndex
end
function UIListTest.Data(first, more)
  list:SetData(first)
  local a = take()
  list:SetData(more, true)
  return a, take(), list.count
end
function UIListTest.Change(other)
  list:ModifyListData(other)
  local a = take()
  list:UpdateData(1, 2, false)
  return a, take(), list.count
end
function UIListTest.Reset()
  list:ResetData(true)
  local ok, err = pcall(function() list:SetData('ten') end)
  return list.count, err
end";

    static GameObject Child(GameObject parent, string name, float width, float height)
    {
        var go = new GameObject(name);
        // false keeps the new object's local position of zero under its parent.
        go.transform.SetParent(parent.transform, false);
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    static List<UIListItemData> Entries(int n) => Enumerable.Range(0, n).Select(i => new UIListItemData()).ToList();

    [Fact]
    public void LuaListShowsOnlyVisibleItemsReusesThemAndSelects()
    {
        LuaManager lua = TestProgram.Start();
        string file = Path.Combine(Path.GetTempPath(), "uilisttest.lua");
        File.WriteAllText(file, Script);
        lua.DoFile(file);

        var root = new GameObject("ListView");
        try
        {
            UIListBase list = root.AddComponent<UIListBase>();
            GameObject scroll = Child(root, "Scroll", 200, 250);
            ScrollRect scrollRect = scroll.AddComponent<ScrollRect>();
            GameObject viewport = Child(scroll, "Viewport", 200, 250);
            GameObject content = Child(viewport, "Content", 200, 0);
            GameObject template = Child(content, "Item", 100, 100);
            scrollRect.viewport = (RectTransform)viewport.transform;
            scrollRect.content = (RectTransform)content.transform;
            // Counts item objects under Content, inactive included, to show items are reused, not
            // made anew.
            System.Func<int> made = () => content.GetComponentsInChildren<UIListItemBase>(true).Length;

            // 250 high shows 3 rows of 2; one row more is made for rows cut at the top and the bottom.
            object[] r = lua.CallFunction("UIListTest.Start", list, template, scroll);
            // count is the 100 entries; maxCount 8 is four rows of two.
            Assert.Equal(new object[] { "0,1,2,3,4,5", 100.0, 8.0 }, r);
            Assert.False(template.activeSelf);

            // 5000 high, 4750 to scroll: 150 down shows 150..400, rows 1..3, so only 6 and 7 are new.
            r = lua.CallFunction("UIListTest.Scroll", 1 - 150 / 4750.0);
            // Indices 2 to 7 are rows 1 to 3; 0 and 1 leave the item map while 2 to 5 stay without
            // being filled again.
            Assert.Equal(new object[] { "6,7", 2.0, 7.0 }, r);
            Assert.Equal(new[] { "2", "3", "4", "5", "6", "7" }, list.itemList.Keys.OrderBy(k => int.Parse(k)));
            // Value 0 is the bottom: rows 47 to 49 hold 94 to 99, all refilled, still by six
            // objects in total.
            r = lua.CallFunction("UIListTest.Scroll", 0.0);
            Assert.Equal(new object[] { "94,95,96,97,98,99", 94.0, 99.0 }, r);
            Assert.Equal(6, made());

            r = lua.CallFunction("UIListTest.Select", 50);
            Assert.Equal(new object[] { "50,51,52,53,54,55", 50.0, 50.0 }, r);
            // Selecting 50 brings row 25 to the top: 25 rows of 100 moves content up 2500, and 50
            // to 55 are filled.
            Assert.Equal(2500f, content.transform.localPosition.y);

            // A pointer click on an item selects it; with isOneSelect a second click does nothing.
            GameObject item51 = list.itemList["51"].gameObject;
            ExecuteEvents.Execute(item51, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            Assert.Equal(new object[] { 51.0, 51.0 }, lua.CallFunction("UIListTest.Clicked", true));
            ExecuteEvents.Execute(item51, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            // Clicked(true) set isOneSelect, so the second click reports nothing and selection
            // stays 51.
            Assert.Equal(new object[] { null, 51.0 }, lua.CallFunction("UIListTest.Clicked", false));

            List<UIListItemData> first = Entries(3), more = Entries(5), other = Entries(4);
            // A list fills 0 to 2; more with true appends, filling 3 to 5 for a count of 8;
            // selection resets to -1.
            Assert.Equal(new object[] { "0,1,2", "3,4,5", 8.0 }, lua.CallFunction("UIListTest.Data", first, more));
            Assert.Same(first[0], list.itemList["0"].data);
            Assert.Same(more[0], list.itemList["3"].data);
            Assert.Equal(-1, list.selectIndex);

            // ModifyListData refills all four shown entries; UpdateData(1, 2, false) refills only
            // 1 and 2, and count follows the new list's 4.
            Assert.Equal(new object[] { "0,1,2,3", "1,2", 4.0 }, lua.CallFunction("UIListTest.Change", other));
            Assert.Same(other[3], list.itemList["3"].data);
            Assert.Equal(4, list.itemList.Count);

            r = lua.CallFunction("UIListTest.Reset");
            Assert.Equal(0.0, r[0]);
            // A string matches no SetData overload, so the binding raises an error that pcall
            // catches; ResetData already left count 0.
            Assert.Contains("invalid arguments to method: UIListBase.SetData", (string)r[1]);
            TestProgram.Frames(1);
            Assert.Empty(list.itemList);
            Assert.Equal(0, made());
        }
        finally
        {
            Object.DestroyImmediate(root);
        }
    }
}
