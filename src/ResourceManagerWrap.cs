/*
 * Makes ResourceManager usable from Lua. The class is registered under Singleton<ResourceManager>,
 * so the inherited members resolve through that base. It adds a no-argument constructor and four
 * loaders that each take one path string. Each loader validates the receiver and the path, calls
 * the matching C# method, and pushes exactly one result back.
 */
using System;
using LuaInterface;

public class ResourceManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ResourceManager), typeof(Singleton<ResourceManager>), null);
		L.RegFunction("LoadSprite", LoadSprite);
		L.RegFunction("LoadTexture2D", LoadTexture2D);
		L.RegFunction("LoadText", LoadText);
		L.RegFunction("LoadPrefab", LoadPrefab);
		L.RegFunction("New", _CreateResourceManager);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateResourceManager(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a bare New() is accepted; any argument at all is rejected.
			if (count == 0)
			{
				ResourceManager obj = new ResourceManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ResourceManager.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadSprite(IntPtr L)
	{
		try
		{
			// Two slots are needed, the receiver and the path, so loaders must be called with
			// colon syntax, as in rm:LoadSprite(path).
			ToLua.CheckArgsCount(L, 2);
			ResourceManager obj = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			// CheckString raises a Lua error on a non-string path before any load is attempted.
			System.String arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Sprite o = obj.LoadSprite(arg0);
			// The Sprite comes back to Lua through PushSealed.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadTexture2D(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ResourceManager obj = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Texture2D o = obj.LoadTexture2D(arg0);
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ResourceManager obj = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String o = obj.LoadText(arg0);
			// The text is pushed as a plain Lua string rather than as a wrapped object.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadPrefab(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ResourceManager obj = (ResourceManager)ToLua.CheckObject<ResourceManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			UnityEngine.GameObject o = obj.LoadPrefab(arg0);
			// The prefab GameObject is pushed as loaded; this wrapper does not instantiate it.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
