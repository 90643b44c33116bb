/*
 * Exposes PanelManager to Lua through ToLua. Register declares the class with
 * Singleton<PanelManager> as its base and binds each Lua-visible name to a static callback in this
 * class. Each callback follows one pattern: read arguments from the Lua stack, check their types,
 * call the C# method, push any result and return the number of values pushed. Stack index 1 must
 * hold the PanelManager instance, so Lua has to call these with colon syntax or pass the instance
 * first. Overloads are chosen by argument count from lua_gettop, and any exception becomes a Lua
 * error through toluaL_exception instead of escaping into native code.
 */
using System;
using LuaFramework;
using LuaInterface;

public class LuaFramework_PanelManagerWrap
{
	/// <summary>
	/// Every RegFunction call has to sit between BeginClass and EndClass, because each one attaches
	/// to the class that BeginClass opened. The string names are the ones Lua scripts call.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(PanelManager), typeof(Singleton<PanelManager>));
		L.RegFunction("GetABName", GetABName);
		L.RegFunction("GetAssetName", GetAssetName);
		L.RegFunction("LoadManifest", LoadManifest);
		L.RegFunction("LoadAbToCache", LoadAbToCache);
		L.RegFunction("LoadPrefab", LoadPrefab);
		L.RegFunction("SetModuleIcon", SetModuleIcon);
		L.RegFunction("SetFont", SetFont);
		L.RegFunction("CreatePanel", CreatePanel);
		L.RegFunction("ClosePanel", ClosePanel);
		L.RegFunction("CutLuaRef", CutLuaRef);
		// New maps to the constructor wrapper, and __tostring reuses ToLua's shared handler, so
		// printing an instance in Lua shows its ToString.
		L.RegFunction("New", _CreateLuaFramework_PanelManager);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as callable from native Lua code on AOT platforms;
	/// every callback here carries it for that reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateLuaFramework_PanelManager(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// Only the zero-argument form is supported, so New(x) with any argument falls through
			// to luaL_throw.
			if (count == 0)
			{
				PanelManager obj = new PanelManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LuaFramework.PanelManager.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetABName(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly two values are on the stack: the
			// instance and the asset path.
			ToLua.CheckArgsCount(L, 2);
			PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
			string assetPath = ToLua.CheckString(L, 2);
			string abName = panelManager.GetABName(assetPath);
			// The name is pushed as the single result, which is why the method returns 1.
			LuaDLL.lua_pushstring(L, abName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAssetName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
			string assetPath = ToLua.CheckString(L, 2);
			string assetName = panelManager.GetAssetName(assetPath);
			LuaDLL.lua_pushstring(L, assetName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadManifest(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// One argument means only the instance was passed, so the manifest loads with no
			// callback.
			if (count == 1)
			{
				PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
				panelManager.LoadManifest();
				return 0;
			}
			if (count == 2)
			{
				PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
				// CheckDelegate converts the Lua function at index 2 into an Action for the C#
				// overload, or raises a Lua error if the value does not fit.
				Action action = (Action)ToLua.CheckDelegate<Action>(L, 2);
				panelManager.LoadManifest(action);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.PanelManager.LoadManifest");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAbToCache(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
			string patchUrl = ToLua.CheckString(L, 2);
			panelManager.LoadAbToCache(patchUrl);
			// Nothing is pushed back to Lua, so zero results are reported.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadPrefab(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// With two arguments the prefab is loaded with no parent. With three, the third must
			// be a Transform and is passed as the parent. The resulting GameObject is pushed as
			// the one result.
			if (count == 2)
			{
				PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
				string assetPath = ToLua.CheckString(L, 2);
				UnityEngine.GameObject o = panelManager.LoadPrefab(assetPath);
				ToLua.PushSealed(L, o);
				return 1;
			}
			if (count == 3)
			{
				PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
				string assetPath = ToLua.CheckString(L, 2);
				UnityEngine.Transform parent = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 3);
				UnityEngine.GameObject o = panelManager.LoadPrefab(assetPath, parent);
				ToLua.PushSealed(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.PanelManager.LoadPrefab");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetModuleIcon(IntPtr L)
	{
		try
		{
			// Four stack values are required: the instance, an Image, the game mode and the
			// channel. The bool that SetModuleIcon returns goes back to Lua.
			ToLua.CheckArgsCount(L, 4);
			PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
			UnityEngine.UI.Image image = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			string gameMode = ToLua.CheckString(L, 3);
			string channel = ToLua.CheckString(L, 4);
			bool value = panelManager.SetModuleIcon(image, gameMode, channel);
			LuaDLL.lua_pushboolean(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetFont(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
			UnityEngine.UI.Text text = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			string language = ToLua.CheckString(L, 3);
			bool value = panelManager.SetFont(text, language);
			LuaDLL.lua_pushboolean(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreatePanel(IntPtr L)
	{
		try
		{
			// There are four overloads, picked by count: 2 is the type only, 3 adds a Lua
			// callback, 4 adds a parent Transform, and 5 adds the is_pass_to_lua flag. For
			// example, mgr:CreatePanel("X", fn) gives a count of 3.
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
				string type = ToLua.CheckString(L, 2);
				panelManager.CreatePanel(type);
				return 0;
			}
			if (count == 3)
			{
				PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
				string type = ToLua.CheckString(L, 2);
				LuaFunction func = ToLua.CheckLuaFunction(L, 3);
				panelManager.CreatePanel(type, func);
				return 0;
			}
			if (count == 4)
			{
				PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
				string type = ToLua.CheckString(L, 2);
				LuaFunction func = ToLua.CheckLuaFunction(L, 3);
				UnityEngine.Transform parent = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 4);
				panelManager.CreatePanel(type, func, parent);
				return 0;
			}
			if (count == 5)
			{
				PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
				string type = ToLua.CheckString(L, 2);
				LuaFunction func = ToLua.CheckLuaFunction(L, 3);
				UnityEngine.Transform parent = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 4);
				// luaL_checkboolean raises a Lua error if the fifth value is not a boolean.
				bool is_pass_to_lua = LuaDLL.luaL_checkboolean(L, 5);
				panelManager.CreatePanel(type, func, parent, is_pass_to_lua);
				return 0;
			}
			// Any other count, such as the instance alone, ends in a Lua error that names the
			// method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.PanelManager.CreatePanel");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClosePanel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
			string name = ToLua.CheckString(L, 2);
			panelManager.ClosePanel(name);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CutLuaRef(IntPtr L)
	{
		try
		{
			// CutLuaRef takes the instance and a type string, and it returns nothing to Lua.
			ToLua.CheckArgsCount(L, 2);
			PanelManager panelManager = (PanelManager)ToLua.CheckObject<PanelManager>(L, 1);
			string type = ToLua.CheckString(L, 2);
			panelManager.CutLuaRef(type);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
