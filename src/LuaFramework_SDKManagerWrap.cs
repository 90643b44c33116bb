/*
 * Exposes SDKManager to Lua through ToLua. It registers SDKManager with Manager as its base, binds
 * its methods as static callbacks, and binds GameName and userAccount as getter/setter pairs. Each
 * method callback checks for an exact argument count, takes the SDKManager instance from stack
 * index 1, forwards string arguments and pushes at most one result. The accessors read the
 * receiver with ToObject, which does no type check, so a nil or wrong receiver shows up as an
 * exception that the catch turns into a Lua error.
 */
using System;
using LuaFramework;
using LuaInterface;
using UnityEngine;

public class LuaFramework_SDKManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SDKManager), typeof(Manager));
		L.RegFunction("GetMode", GetMode);
		L.RegFunction("LoginClick", LoginClick);
		L.RegFunction("SubmitInfoForPlatform", SubmitInfoForPlatform);
		L.RegFunction("ReCharge", ReCharge);
		L.RegFunction("GetIPV6ForPlatform", GetIPV6ForPlatform);
		L.RegFunction("OnShareScreenShot", OnShareScreenShot);
		L.RegFunction("ShareLink", ShareLink);
		L.RegFunction("SwitchAccount", SwitchAccount);
		// __eq is bound so that Lua's == on two wrapped values goes through op_Equality rather
		// than Lua's own comparison.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// RegVar pairs a getter with a setter, so reading or assigning mgr.GameName in Lua runs
		// get_GameName or set_GameName.
		L.RegVar("GameName", get_GameName, set_GameName);
		L.RegVar("userAccount", get_userAccount, set_userAccount);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetMode(IntPtr L)
	{
		try
		{
			// Only the instance is expected, and the mode string is the one result.
			ToLua.CheckArgsCount(L, 1);
			SDKManager sdkManager = (SDKManager)ToLua.CheckObject<SDKManager>(L, 1);
			string mode = sdkManager.GetMode();
			LuaDLL.lua_pushstring(L, mode);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoginClick(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SDKManager sdkManager = (SDKManager)ToLua.CheckObject<SDKManager>(L, 1);
			string value = ToLua.CheckString(L, 2);
			sdkManager.LoginClick(value);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SubmitInfoForPlatform(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SDKManager sdkManager = (SDKManager)ToLua.CheckObject<SDKManager>(L, 1);
			string type = ToLua.CheckString(L, 2);
			sdkManager.SubmitInfoForPlatform(type);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReCharge(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SDKManager sdkManager = (SDKManager)ToLua.CheckObject<SDKManager>(L, 1);
			// The JSON string is forwarded as is, and this wrapper does not parse or validate it.
			string jsonStr = ToLua.CheckString(L, 2);
			sdkManager.ReCharge(jsonStr);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetIPV6ForPlatform(IntPtr L)
	{
		try
		{
			// Three values are required: the instance, the ip and the port. Both the ip and the
			// port are read as strings, and the returned string is pushed as the result.
			ToLua.CheckArgsCount(L, 3);
			SDKManager sdkManager = (SDKManager)ToLua.CheckObject<SDKManager>(L, 1);
			string ip = ToLua.CheckString(L, 2);
			string port = ToLua.CheckString(L, 3);
			string value = sdkManager.GetIPV6ForPlatform(ip, port);
			LuaDLL.lua_pushstring(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnShareScreenShot(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SDKManager sdkManager = (SDKManager)ToLua.CheckObject<SDKManager>(L, 1);
			sdkManager.OnShareScreenShot();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShareLink(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			SDKManager sdkManager = (SDKManager)ToLua.CheckObject<SDKManager>(L, 1);
			string link = ToLua.CheckString(L, 2);
			string quote = ToLua.CheckString(L, 3);
			sdkManager.ShareLink(link, quote);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SwitchAccount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SDKManager sdkManager = (SDKManager)ToLua.CheckObject<SDKManager>(L, 1);
			sdkManager.SwitchAccount();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so the cast throws for a non-Unity value and the catch
			// turns that into a Lua error.
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses Unity's overloaded == for Object, which also counts a destroyed object as
			// equal to null, rather than plain reference comparison.
			bool value = lhs == rhs;
			LuaDLL.lua_pushboolean(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GameName(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass both the receiver and a nil-index
		// message to toluaL_exception.
		object obj = null;
		try
		{
			// A nil receiver gives null here, and reading GameName on it throws, which lands in
			// the catch.
			obj = ToLua.ToObject(L, 1);
			SDKManager sdkManager = (SDKManager)obj;
			string gameName = sdkManager.GameName;
			LuaDLL.lua_pushstring(L, gameName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index GameName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_userAccount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SDKManager sdkManager = (SDKManager)obj;
			string value = sdkManager.userAccount;
			LuaDLL.lua_pushstring(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index userAccount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_GameName(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SDKManager sdkManager = (SDKManager)obj;
			// The new value is at index 2, and CheckString raises a Lua error if it is not a
			// string.
			string gameName = ToLua.CheckString(L, 2);
			sdkManager.GameName = gameName;
			// Setters push nothing, so they report zero results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index GameName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_userAccount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SDKManager sdkManager = (SDKManager)obj;
			// This follows the same order as set_GameName: the receiver comes from index 1 and the
			// new value from index 2.
			string userAccount = ToLua.CheckString(L, 2);
			sdkManager.userAccount = userAccount;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index userAccount on a nil value");
		}
	}
}
