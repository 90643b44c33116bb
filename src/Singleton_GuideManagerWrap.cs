/*
 * Gives Lua read access to the shared GuideManager instance held by Singleton<GuideManager>. The
 * generic type is registered under the plain name Singleton_GuideManager.
 */
using System;
using LuaInterface;

public class Singleton_GuideManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Singleton<GuideManager>), typeof(System.Object), "Singleton_GuideManager");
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
			ToLua.PushObject(L, Singleton<GuideManager>.Ins);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
