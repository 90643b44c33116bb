/*
 * Gives Lua read access to the shared DraBonManager instance held by Singleton<DraBonManager>. The
 * generic type is registered under the plain name Singleton_DraBonManager.
 */
using System;
using LuaInterface;

public class Singleton_DraBonManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Singleton<DraBonManager>), typeof(System.Object), "Singleton_DraBonManager");
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// A null setter makes Ins read-only from Lua.
		L.RegVar("Ins", get_Ins, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Ins(IntPtr L)
	{
		try
		{
			ToLua.PushObject(L, Singleton<DraBonManager>.Ins);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
