/*
 * Drives PanelManager and ResourceManager from a Lua script and checks which asset bundles load
 * and unload as panels open and close. Run writes the script into the persistent folder and runs
 * it; the script's PT table logs the Lua callbacks and keeps the last created panel, which
 * PT.result hands back. TestProgram.Bundle writes the bundles each test needs, and
 * TestProgram.Frames steps the frames in which Start and destruction take place.
 */
using System.Collections.Generic;
using System.IO;
using FrameWork;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
    /// <summary>
    /// ShopPanel has only Awake and MailPanel has no table, so for those panels the log shows only
    /// ShopPanel.Awake and the create callbacks.
    /// </summary>
    const string Script = @"
PT = { log = {} }
local pm = LuaFramework.PanelManager.New()
local function note(s) table.insert(PT.log, s) end
BagPanel = {}
function BagPanel.Awake(go) note('Awake') end
function BagPanel.Start() note('Start') end
function BagPanel.OnDestroy() note('OnDestroy') end
ShopPanel = { Awake = function(go) note('ShopPanel.Awake') end }
function PT.manifest() pm:LoadManifest(function() note('manifest') end) end
function PT.create(name) pm:CreatePanel(name, function(go) PT.got = go note('callback') end) end
function PT.close(name) pm:ClosePanel(name) end
function PT.result() return table.concat(PT.log, ','), PT.got end
function PT.prefab(path, parent) return pm:LoadPrefab(path, parent), pm:GetABName(path), pm:GetAssetName(path) end
function PT.looks(text, lang, image, mode, channel) return pm:SetFont(text, lang), pm:SetModuleIcon(image, mode, channel) end
function PT.resources()
  local rm = ResourceManager.New()
  return rm:LoadSprite('icon'), rm:LoadTexture2D('icon'), rm:LoadText('note'), rm:LoadPrefab('Box'), rm:LoadText('none')
end";

    static LuaManager Run()
    {
        LuaManager lua = TestProgram.Start();
        // The folder is created first, since the script file is written into it.
        Directory.CreateDirectory(TestProgram.Persistent);
        File.WriteAllText(TestProgram.Persistent + "/PanelTest.lua", Script);
        lua.DoFile(TestProgram.Persistent + "/PanelTest.lua");
        return lua;
    }

    [Fact]
    public void LuaCreatesAndClosesAPanelAndItsBundleIsReleased()
    {
        LuaManager lua = Run();
        TestProgram.Bundle("bagpanel.assetbundle", "Panels/BagPanel.prefab", "{\"name\": \"BagPanel\", \"components\": [\"UnityEngine.UI.Image\"]}");
        TestProgram.Bundle("common.assetbundle", "shared.txt", "shared");
        // In the manifest, bagpanel needs common, shoppanel needs shared/atlas, and mailpanel
        // needs both shared/atlas and shoppanel.
        TestProgram.Bundle("StreamingAssets", "AssetBundleManifest.asset", "{\"bundles\": [{\"name\": \"bagpanel.assetbundle\", \"dependencies\": [\"common.assetbundle\"]}, " +
            "{\"name\": \"shoppanel.assetbundle\", \"dependencies\": [\"shared/atlas.assetbundle\"]}, " +
            "{\"name\": \"mailpanel.assetbundle\", \"dependencies\": [\"shared/atlas.assetbundle\", \"shoppanel.assetbundle\"]}]}");
        TestProgram.Bundle("shared/atlas.assetbundle", "atlas.txt", "atlas");
        TestProgram.Bundle("mailpanel.assetbundle", "MailPanel.prefab", "{\"name\": \"MailPanel\"}");
        var errors = new List<string>();
        // Only error-level log lines are kept, for the ShopPanel failure checked below.
        Application.LogCallback onLog = (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
        Application.logMessageReceived += onLog;
        GameObject canvas = new GameObject("Canvas");
        try
        {
            lua.CallFunction("PT.manifest");
            lua.CallFunction("PT.create", "BagPanel");
            object[] r = lua.CallFunction("PT.result");
            GameObject panel = (GameObject)r[1];
            // Awake and the callback run inside CreatePanel; Start has not run yet.
            Assert.Equal("manifest,Awake,callback", r[0]);
            // Panels are put under the object named Canvas.
            Assert.Same(canvas.transform, panel.transform.parent);
            // The dependency was loaded before the panel's bundle, so it stays without its file.
            File.Delete(Util.DataPath + "common.assetbundle");
            Assert.NotNull(ABMgr.ins.GetAB("common.assetbundle").asset);
            AssetBundleWrapper bag = ABMgr.ins.GetAB("bagpanel.assetbundle");
            TestProgram.Frames(1);
            lua.CallFunction("PT.close", "BagPanel");
            TestProgram.Frames(1);
            // Destruction shows one frame after ClosePanel; the panel's bundle is unloaded and
            // dropped, so GetAB now gives a new wrapper.
            Assert.True(panel == null);
            Assert.Null(bag.asset);
            Assert.NotSame(bag, ABMgr.ins.GetAB("bagpanel.assetbundle"));
            // No bundle holds ShopPanel: an error, no object, no callback.
            lua.CallFunction("PT.create", "ShopPanel");
            Assert.Contains(errors, e => e.Contains("ShopPanel"));
            Assert.Null(GameObject.Find("ShopPanel"));
            // The failed ShopPanel create added nothing to the log.
            Assert.Equal("manifest,Awake,callback,Start,OnDestroy", lua.CallFunction("PT.result")[0]);

            // Written after that failed try, the bundle opens on the next CreatePanel.
            TestProgram.Bundle("shoppanel.assetbundle", "ShopPanel.prefab", "{\"name\": \"ShopPanel\"}");
            lua.CallFunction("PT.create", "ShopPanel");
            lua.CallFunction("PT.create", "MailPanel");
            // MailPanel opens although no Lua table goes with it, so it logs only its callback.
            Assert.EndsWith("OnDestroy,ShopPanel.Awake,callback,callback", (string)lua.CallFunction("PT.result")[0]);
            // MailPanel needs shared/atlas and ShopPanel's own bundle: both stay until it closes too.
            AssetBundleWrapper atlas = ABMgr.ins.GetAB("shared/atlas.assetbundle"), shop = ABMgr.ins.GetAB("shoppanel.assetbundle");
            lua.CallFunction("PT.close", "ShopPanel");
            TestProgram.Frames(1);
            Assert.NotNull(atlas.asset);
            Assert.NotNull(shop.asset);
            lua.CallFunction("PT.close", "MailPanel");
            TestProgram.Frames(1);
            // With MailPanel closed, no open panel needs them, and both unload.
            Assert.Null(atlas.asset);
            Assert.Null(shop.asset);
        }
        finally
        {
            Application.logMessageReceived -= onLog;
            Object.DestroyImmediate(canvas);
        }
    }

    [Fact]
    public void LuaLoadsPrefabsFontsIconsAndResources()
    {
        LuaManager lua = Run();
        TestProgram.Bundle("items/sword.assetbundle", "Sword.prefab", "{\"name\": \"Sword\", \"children\": [{\"name\": \"Blade\"}]}");
        Image image = new GameObject("Bag").AddComponent<Image>();
        Text text = new GameObject("Label").AddComponent<Text>();
        string dataPath = Application.dataPath;
        try
        {
            object[] r = lua.CallFunction("PT.prefab", "items/Sword", image.transform);
            // LoadPrefab instantiates the prefab under the given parent, with the prefab's
            // children.
            Assert.Same(image.transform, ((GameObject)r[0]).transform.parent);
            Assert.NotNull(((GameObject)r[0]).transform.Find("Blade"));
            // GetABName lowercases the path and adds the bundle extension; GetAssetName keeps the
            // last part of the path as written.
            Assert.Equal(new object[] { "items/sword.assetbundle", "Sword" }, new[] { r[1], r[2] });
            Assert.Equal(new object[] { true, true }, lua.CallFunction("PT.looks", text, "en", image, "default", "default"));
            // An unknown language and an unknown channel both give false.
            Assert.Equal(new object[] { false, false }, lua.CallFunction("PT.looks", text, "xx", image, "default", "none"));
            // The failed calls left the results of the first calls in place: the font named for
            // the language, and the 1-pixel-wide default.png as the icon.
            Assert.Equal("en", text.font.name);
            Assert.Equal(1, image.sprite.texture.width);

            string res = TestProgram.Persistent + "/data/Resources/";
            Directory.CreateDirectory(res);
            File.Copy(dataPath + "/Resources/ModuleIcons/default/default.png", res + "icon.png", true);
            File.WriteAllText(res + "note.txt", "hello");
            File.WriteAllText(res + "Box.prefab", "{\"name\": \"Box\"}");
            // ResourceManager reads from dataPath/Resources, so the files are placed there and
            // dataPath points at them until finally sets it back.
            Application.dataPath = TestProgram.Persistent + "/data";
            r = lua.CallFunction("PT.resources");
            Assert.IsType<Sprite>(r[0]);
            Assert.Equal(1, ((Texture2D)r[1]).width);
            // A missing text gives null.
            Assert.Equal(new object[] { "hello", "Box", null }, new[] { r[2], ((GameObject)r[3]).name, r[4] });
        }
        finally
        {
            Application.dataPath = dataPath;
            Object.DestroyImmediate(image.gameObject);
            Object.DestroyImmediate(text.gameObject);
        }
    }
}
