/*
 * Runs Lua code against the UIListBase, LuaBehaviour and ScrollRect wraps, the LuaLoader search
 * order and the error handling of LuaManager.CallFunction. Scripts are written to temporary files
 * and run with DoFile, and their results come back to C# as an object array in Lua return order.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LuaBindingTests
{
    /// <summary>
    /// Run returns eight values, so a single call checks the conversions, the error text for a
    /// wrong argument count and for writing a read-only property, and that a thousand caught pcall
    /// errors leave the state usable.
    /// </summary>
    const string Script = @"
BindingTest = {}
function BindingTest.Run(list, view, scroll)
	local pm = LuaFramework.PanelManager.New()
	local bundle = pm:GetABName('ui/BagPanel')
	local text = ResourceManager.New():LoadText('no/such/text')
	list.selectIndex = 4.5
	list.itemSize = {x = 3, y = 4}
	list.scrollRect = scroll
	view.pathName = 'ui/BagPanel'
	local argc = select(2, pcall(list.StopCreate, list, 1))
	local readonly = select(2, pcall(function() list.count = 5 end))
	local caught = 0
	for i = 1, 1000 do
		if not pcall(list.SetData, list, 'bad') then caught = caught + 1 end
	end
	return bundle, text, list.selectIndex, list.itemSize, view.pathName, argc, readonly, caught
end

function BindingTest.ScrollIsNil(list)
	return list.scrollRect == nil, list.gridItem
end";

    [Fact]
    public void LuaScriptDrivesTheWrapsAndSurvivesAThousandCaughtErrors()
    {
        LuaManager lua = TestProgram.Start();
        GameObject go = new GameObject("BindingTest");
        string path = Path.Combine(Path.GetTempPath(), "binding-" + Guid.NewGuid().ToString("N") + ".lua");
        try
        {
            UIListBase list = go.AddComponent<UIListBase>();
            LuaBehaviour view = go.AddComponent<LuaBehaviour>();
            ScrollRect scroll = go.AddComponent<ScrollRect>();
            File.WriteAllText(path, Script);
            lua.DoFile(path);

            object[] got = lua.CallFunction("BindingTest.Run", list, view, scroll);

            // GetABName lowercases the path and adds AppConst.ExtName.
            Assert.Equal("ui/bagpanel" + AppConst.ExtName, got[0]);
            Assert.Null(got[1]);
            // The 4.5 is stored as 4 in the int property, and Lua numbers come back to C# as
            // double, hence 4.0.
            Assert.Equal(4, list.selectIndex);
            Assert.Equal(4.0, got[2]);
            Assert.Equal(new Vector2(3, 4), list.itemSize);
            Assert.Equal(new Vector2(3, 4), got[3]);
            Assert.Same(scroll, list.scrollRect);
            Assert.Equal("ui/BagPanel", view.pathName);
            Assert.Equal("ui/BagPanel", got[4]);
            Assert.Contains("UIListBase.StopCreate", (string)got[5]);
            Assert.Contains("count", (string)got[6]);
            Assert.Contains("read-only", (string)got[6]);
            // caught counts failed pcalls, so 1000 means every bad SetData call raised an error
            // and the error was caught.
            Assert.Equal(1000.0, got[7]);

            // Once the ScrollRect is destroyed, Lua reads the field as nil.
            Object.DestroyImmediate(scroll);
            object[] after = lua.CallFunction("BindingTest.ScrollIsNil", list);
            Assert.Equal(true, after[0]);
            Assert.Null(after[1]);
        }
        finally
        {
            Object.DestroyImmediate(go);
            File.Delete(path);
        }
    }

    [Fact]
    public void LuaFilesComeFromTheAddedBundlesBeforeTheSourceFolder()
    {
        TestProgram.Start();
        LuaFileUtils started = LuaFileUtils.Instance;
        string bundle = Util.DataPath + "lua/lua_bindingtest" + AppConst.ExtName;
        Directory.CreateDirectory(Path.GetDirectoryName(bundle));
        using (ZipArchive zip = ZipFile.Open(bundle, ZipArchiveMode.Create))
        {
            foreach (string entry in new[] { "Main.lua.bytes", "bindingtest/define.lua.bytes" })
                using (StreamWriter w = new StreamWriter(zip.CreateEntry(entry).Open())) w.Write("-- " + entry);
        }
        try
        {
            LuaLoader loader = new LuaLoader();
            loader.beZip = true;
            loader.AddSearchPath(AppConst.FrameworkRoot + "/Lua");
            // Before any bundle is added, Main.lua comes from the Lua source folder under
            // FrameworkRoot.
            Assert.Contains("Main()", Encoding.UTF8.GetString(loader.ReadFile("Main.lua")));
            loader.AddBundle("lua/lua_bindingtest" + AppConst.ExtName);
            // After AddBundle, entries in the bundle, named with .lua.bytes, win over the source
            // folder, and a dotted module name maps to folders.
            Assert.Equal("-- Main.lua.bytes", Encoding.UTF8.GetString(loader.ReadFile("Main.lua")));
            Assert.Equal("-- bindingtest/define.lua.bytes", Encoding.UTF8.GetString(loader.ReadFile("bindingtest.define")));
            Assert.Null(loader.ReadFile("bindingtest.missing"));
        }
        finally
        {
            File.Delete(bundle);
            // Puts back the LuaFileUtils instance saved at the start, through the protected static
            // field that Restore can reach.
            Restore.Instance(started);
        }
    }

    class Restore : LuaFileUtils
    {
        public static void Instance(LuaFileUtils utils) { instance = utils; }
    }

    [Fact]
    public void ErrorsInLuaBecomeLuaExceptionsAndMissingFunctionsGiveNull()
    {
        LuaManager lua = TestProgram.Start();
        // An unknown module or field gives null rather than an exception.
        Assert.Null(lua.CallFunction("NoSuchModule.Run"));
        Assert.Null(lua.CallFunction("Main.NoSuchField"));
        Assert.Null(Util.CallMethod("NoSuchModule", "Run"));

        // Calling Lua's error throws LuaException, whose message keeps the error text and a stack
        // traceback.
        LuaException e = Assert.Throws<LuaException>(() => lua.CallFunction("error", "from lua"));
        Assert.Contains("from lua", e.Message);
        Assert.Contains("stack traceback", e.Message);
    }
}
