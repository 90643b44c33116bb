/*
 * Binds RadarChart, a UI Graphic, to Lua. SetRadarData picks an overload purely by how many values
 * are on the stack, and refresh is exposed alongside it. Every entry point checks that slot 1
 * holds a RadarChart before calling into it.
 */
using System;
using LuaInterface;

public class RadarChartWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(RadarChart), typeof(UnityEngine.UI.Graphic), null);
		L.RegFunction("SetRadarData", SetRadarData);
		L.RegFunction("refresh", refresh);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetRadarData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The count includes self. So 3 means two tables, 4 adds an int, and 5 adds an int and
			// a bool; any other count is rejected.
			if (count == 3)
			{
				RadarChart obj = (RadarChart)ToLua.CheckObject<RadarChart>(L, 1);
				// Both data arguments must be Lua tables and are passed through as LuaTable
				// objects, not converted to C# arrays.
				LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
				LuaInterface.LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
				obj.SetRadarData(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				RadarChart obj = (RadarChart)ToLua.CheckObject<RadarChart>(L, 1);
				LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
				LuaInterface.LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
				// The cast to int truncates toward zero, so a Lua value of 2.9 arrives as 2.
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				obj.SetRadarData(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				RadarChart obj = (RadarChart)ToLua.CheckObject<RadarChart>(L, 1);
				LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
				LuaInterface.LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				// luaL_checkboolean requires a real boolean in slot 5.
				System.Boolean arg3 = LuaDLL.luaL_checkboolean(L, 5);
				obj.SetRadarData(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: RadarChart.SetRadarData");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int refresh(IntPtr L)
	{
		try
		{
			// refresh takes only the receiver, so calling it with any extra argument raises an
			// error.
			ToLua.CheckArgsCount(L, 1);
			RadarChart obj = (RadarChart)ToLua.CheckObject<RadarChart>(L, 1);
			obj.refresh();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object ob1 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object ob2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's == applies here because both operands are typed as UnityEngine.Object, so a
			// destroyed chart equals nil.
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
