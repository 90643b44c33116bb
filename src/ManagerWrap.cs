/*
 * Registers Manager with Lua as a subclass of Base, adding only equality and string conversion;
 * both callbacks catch C# exceptions and report them to Lua through toluaL_exception.
 */
using System;
using LuaInterface;

public class ManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Manager), typeof(Base), null);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object ob1 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object ob2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both operands are typed as UnityEngine.Object, so Unity's overloaded == applies, and
			// a destroyed object compares equal to nil.
			bool o = ob1 == ob2;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
