/*
 * Tests the Lua-facing UI helpers of LuaBehaviour using a small Lua script whose functions only
 * record the values they are called with. Each test loads the script and gets the recorders back
 * as LuaFunction handles. It then builds a GameObject tree, binds handlers through the view, fires
 * UI events with ExecuteEvents and reads back what Lua received. A record stays in V.calls until
 * it is read, and reading clears it, so each check sees only the last call since the previous
 * read. Funcs sets the static lua field, so it must run before Called or Disposed.
 */
using System.Collections.Generic;
using System.IO;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ViewTests
{
    // Each function keeps the values of its last call for V.Call.
    const string Script = @"
V = { calls = {} }
function V.Funcs(...)
  local fs = {}
  for i, name in ipairs({...}) do fs[i] = function(...) V.calls[name] = table.pack(...) end end
  return table.unpack(fs)
end
function V.Call(name)
  local c = V.calls[name]
  V.calls[name] = nil
  if not c then return false end
  return true, table.unpack(c, 1, c.n)
end";

    static LuaManager lua;

    /// <summary>
    /// Starts the manager, writes the script to a temp file and runs it, then has V.Funcs build one
    /// recorder per name; table.unpack returns them in order, so f[i] records under names[i].
    /// </summary>
    static LuaFunction[] Funcs(params string[] names)
    {
        lua = TestProgram.Start();
        string file = Path.Combine(Path.GetTempPath(), "viewtests.lua");
        File.WriteAllText(file, Script);
        lua.DoFile(file);
        return System.Array.ConvertAll(lua.CallFunction("V.Funcs", names), o => (LuaFunction)o);
    }

    // The values the Lua function got on its last call, or null when it was not called.
    static object[] Called(string name)
    {
        object[] r = lua.CallFunction("V.Call", name);
        // r[0] is V.Call's found flag; r[1..] drops it, leaving an empty array for a call with no
        // values, which is not the same as null for no call.
        return (bool)r[0] ? r[1..] : null;
    }

    /// <summary>
    /// A function counts as disposed when calling it from C# throws LuaException, and every
    /// function given must do so.
    /// </summary>
    static void Disposed(params LuaFunction[] f) => Assert.All(f, fn => Assert.Throws<LuaException>(() => fn.Call()));

    static GameObject Child(GameObject parent, string name, params System.Type[] types)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    static void Send<T>(GameObject go, ExecuteEvents.EventFunction<T> f, PointerEventData data = null) where T : IEventSystemHandler
        => ExecuteEvents.Execute(go, data ?? new PointerEventData(null), f);

    static void Click(GameObject go) => Send(go, ExecuteEvents.pointerClickHandler);

    [Fact]
    public void ButtonsFindClickPlaySoundReplaceAndDispose()
    {
        LuaFunction[] f = Funcs("first", "second", "twin");
        var root = new GameObject("ViewTestButtons");
        GameObject panel = Child(root, "Panel"), button = Child(panel, "Button");
        var view = root.AddComponent<LuaBehaviour>();
        // Paths are looked up under the view's object at call time: Later is made after the view
        // was added and is still found, while a missing path makes GetButton return null.
        Assert.Same(button, view.GetGameObject("Panel/Button"));
        Assert.Same(Child(panel, "Later"), view.GetGameObject("Panel/Later"));
        Assert.Null(view.GetButton("Panel/Missing", f[0]));

        AudioSource.played.Clear();
        view.GetButton("Panel/Button", f[0]);
        Click(button);
        Assert.Same(button, Called("first")[0]);
        // One click plays exactly one sound.
        Assert.Equal(("btn_click", 1f), Assert.Single(AudioSource.played));
        view.GetButton("Panel/Button", f[1]);
        Click(button);
        // Binding the same button again replaces its handler: the old function gets no further
        // call and is disposed.
        Assert.Null(Called("first"));
        Assert.Same(button, Called("second")[0]);
        Disposed(f[0]);
        // A button of the same name keeps its own function.
        GameObject twin = Child(root, "Button");
        // Button resolves to root/Button, the twin, not Panel/Button, so each object keeps the
        // function bound to it.
        view.GetButton("Button", f[2]);
        Click(button);
        Click(twin);
        Assert.Same(button, Called("second")[0]);
        Assert.Same(twin, Called("twin")[0]);
        // Removing the click disposes the button's current function.
        view.RemoveClick(button);
        Disposed(f[1]);
        Object.DestroyImmediate(root);
    }

    [Fact]
    public void TogglesInputScrollAndTriggersReachLua()
    {
        LuaFunction[] f = Funcs("toggle", "input", "scroll", "click", "down", "up", "drag", "endDrag", "enter", "again", "twin");
        var root = new GameObject("ViewTestTriggers");
        GameObject toggle = Child(root, "Toggle", typeof(Toggle));
        GameObject input = Child(root, "Input", typeof(InputField));
        var rect = Child(root, "Scroll", typeof(ScrollRect)).GetComponent<ScrollRect>();
        rect.viewport = (RectTransform)Child(rect.gameObject, "View").AddComponent<RectTransform>();
        rect.content = (RectTransform)Child(rect.gameObject, "Content").AddComponent<RectTransform>();
        (rect.viewport.sizeDelta, rect.content.sizeDelta) = (new Vector2(0, 800), new Vector2(0, 1400));
        GameObject pad = Child(root, "Pad");
        var view = root.AddComponent<LuaBehaviour>();
        AudioSource.played.Clear();

        view.GetToggle("Toggle", f[0]);
        Click(toggle);
        Assert.Same(toggle, Called("toggle")[0]);
        // A second call replaces the first function; a toggle of the same name keeps its own.
        GameObject twin = Child(Child(root, "Tabs"), "Toggle", typeof(Toggle));
        Assert.NotNull(view.GetToggle("Toggle", f[9]));
        Assert.NotNull(view.GetToggle("Tabs/Toggle", f[10]));
        Click(toggle);
        Click(twin);
        Assert.Null(Called("toggle"));
        Assert.Same(toggle, Called("again")[0]);
        Assert.Same(twin, Called("twin")[0]);
        view.GetInputField("Input", f[1]);
        input.GetComponent<InputField>().text = "abc";
        // Setting the text calls the input function with no values, so Called gives an empty array
        // rather than null.
        Assert.Empty(Called("input"));
        // The first 0.2 s of events are skipped, then 0.1 s after each call; a frame is 1/30 s.
        view.AddScrollValueChange(rect.gameObject, f[2]);
        var calls = new List<int>();
        for (int i = 1; i <= 16; i++)
        {
            rect.verticalNormalizedPosition = 1 - i / 16f;
            float y = rect.content.localPosition.y;
            // Called clears the record, so a non-null result means a call during this step only.
            if (Called("scroll") is not object[] got) continue;
            // Lua numbers come back as double, so -y is boxed as double for Assert.Equal to match.
            Assert.Equal(new object[] { (double)-y, -y - 795.0 }, got);
            calls.Add(i);
        }
        // At 30 frames a second and one step per frame, 0.2 s is 6 frames and 0.1 s is 3, so the
        // first call falls at step 6 to 8 and the next 3 or 4 steps later; the ranges allow for
        // where timing starts and for rounding.
        Assert.InRange(calls[0], 6, 8);
        Assert.InRange(calls[1] - calls[0], 3, 4);

        view.TriggerClick(pad, f[3]);
        view.TriggerDownAndUp(pad, f[4], f[5]);
        // TriggerDrap takes the drag, end-drag and enter functions in that order, here f[6], f[7]
        // and f[8].
        view.TriggerDrap(pad, f[6], f[7], f[8]);
        var data = new PointerEventData(null);
        Click(pad);
        Send(pad, ExecuteEvents.pointerDownHandler);
        Send(pad, ExecuteEvents.pointerUpHandler);
        Send(pad, ExecuteEvents.pointerEnterHandler);
        Send(pad, ExecuteEvents.dragHandler, data);
        Send(pad, ExecuteEvents.endDragHandler, data);
        // Click, down, up and enter pass the target object first, while drag and end drag pass the
        // event data itself.
        foreach (string name in new[] { "click", "down", "up", "enter" }) Assert.Same(pad, Called(name)[0]);
        Assert.Same(data, Called("drag")[0]);
        Assert.Same(data, Called("endDrag")[0]);
        // Since the list was cleared before the toggles, exactly four sounds were played, in this
        // order.
        Assert.Equal(new[] { ("btn_click", 1f), ("btn_click", 1f), ("btn_click", 1f), ("gongnenganniu", 1f) }, AudioSource.played);

        Object.DestroyImmediate(root); // ClearClick
        // After the root is gone, all eleven functions throw, both those still bound and those
        // that were replaced.
        Disposed(f);
    }

    [Fact]
    public void HTogglesSwitchGrayRestoresAndInlineTextKeepsLook()
    {
        LuaFunction[] f = Funcs("tabs");
        var root = new GameObject("ViewTestTabs");
        GameObject tabs = Child(root, "Tabs"), tabGroup = Child(root, "TabGroup");
        GameObject[] tab = { Child(tabs, "Tab0"), Child(tabs, "Tab1"), Child(tabs, "Tab2") };
        foreach (GameObject t in tab)
        {
            Child(t, "Checkmark", typeof(Image));
            Child(t, "Label", typeof(Text), typeof(Shadow));
        }
        var view = root.AddComponent<LuaBehaviour>();
        view.AddHToggleClick(tabGroup, f[0]);
        // The group stands beside the tabs: it knows them by the order they joined.
        foreach (GameObject t in tab) view.AddHToggle(t, tabGroup, "Checkmark", "Label");
        Click(tab[1]);
        // The group reports the tab's join index as a Lua number, hence 1.0, followed by the tab
        // itself.
        Assert.Equal(new object[] { 1.0, tab[1] }, Called("tabs"));
        Click(tab[2]);
        Assert.Equal(new object[] { 2.0, tab[2] }, Called("tabs"));
        Click(tab[0]);
        Click(tab[0]);
        // V.calls keeps only the last of the two clicks, so one read returns it and the next finds
        // nothing.
        Assert.Equal(new object[] { 0.0, tab[0] }, Called("tabs"));
        Assert.Null(Called("tabs"));
        Image[] marks = tabs.GetComponentsInChildren<Image>();
        Text[] labels = tabs.GetComponentsInChildren<Text>();
        // GetComponentsInChildren lists them in tab order; only the selected tab's checkmark stays
        // on, its label is white and the others are (186, 215, 255)/255.
        Assert.True(marks[0].enabled && !marks[1].enabled && !marks[2].enabled);
        Assert.Equal(Color.white, labels[0].color);
        Assert.Equal(new Color(186 / 255f, 215 / 255f, 1f), labels[1].color);

        Shadow shadow = labels[0].GetComponent<Shadow>();
        (labels[0].color, shadow.effectColor) = (new Color(0.75f, 0.5f, 0.25f), new Color(0.75f, 0f, 0f, 0.5f));
        view.SetGrayState(tabs, true);
        Assert.Same(marks[0].material, marks[1].material);
        Assert.NotSame(Graphic.defaultGraphicMaterial, marks[0].material);
        // The expected grays equal the plain mean of red, green and blue with alpha kept:
        // (0.75+0.5+0.25)/3 = 0.5 for the label and (0.75+0+0)/3 = 0.25 for the shadow.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), labels[0].color);
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.5f), shadow.effectColor);
        // Turning gray off puts back the default material and the colors held before graying.
        view.SetGrayState(tabs, false);
        Assert.Same(Graphic.defaultGraphicMaterial, marks[1].material);
        Assert.Equal(new Color(0.75f, 0.5f, 0.25f), labels[0].color);
        Assert.Equal(new Color(0.75f, 0f, 0f, 0.5f), shadow.effectColor);

        Text text = Child(root, "Inline", typeof(Text)).GetComponent<Text>();
        (text.fontSize, text.alignment, text.color) = (30, TextAnchor.MiddleCenter, Color.black);
        // InlineText takes over the Text's font size, alignment and color and ends up as the only
        // Text on the object.
        InlineText inline = view.GetInlineText("Inline");
        Assert.Equal((30, TextAnchor.MiddleCenter, Color.black), (inline.fontSize, inline.alignment, inline.color));
        Assert.Same(inline, Assert.Single(inline.GetComponents<Text>()));
        Object.DestroyImmediate(root);
    }
}
