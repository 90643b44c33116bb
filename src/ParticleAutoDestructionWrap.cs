/*
 * Exposes ParticleAutoDestruction to Lua: one method name that resolves to either a static or an
 * instance overload, plus a read-write lifeTime property. Each callback reads its arguments from
 * the Lua stack and returns how many results it pushed. Any C# exception is turned into a Lua
 * error.
 */
using System;
using LuaInterface;

public class ParticleAutoDestructionWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ParticleAutoDestruction), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("ScaleParticleSystem", ScaleParticleSystem);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("lifeTime", get_lifeTime, set_lifeTime);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ScaleParticleSystem(IntPtr L)
	{
		try
		{
			// The stack depth counts every Lua argument, including the receiver when the call uses
			// colon syntax.
			int count = LuaDLL.lua_gettop(L);

			// A GameObject in slot 1 selects the static overload, for example
			// ScaleParticleSystem(go, 2). A ParticleAutoDestruction in slot 1 selects the instance
			// overload, so both forms share one Lua name.
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Single>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				// lua_tonumber is enough here because CheckTypes has already confirmed that slot 2
				// is a number.
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				ParticleAutoDestruction.ScaleParticleSystem(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<ParticleAutoDestruction, System.Single>(L, 1))
			{
				ParticleAutoDestruction obj = (ParticleAutoDestruction)ToLua.ToObject(L, 1);
				System.Single arg0 = (float)LuaDLL.lua_tonumber(L, 2);
				obj.ScaleParticleSystem(arg0);
				return 0;
			}
			else
			{
				// This branch covers a wrong argument count and wrong argument types alike.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: ParticleAutoDestruction.ScaleParticleSystem");
			}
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
			bool o = ob1 == ob2;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_lifeTime(IntPtr L)
	{
		// o is declared outside the try so the catch can pass the receiver to toluaL_exception.
		// That lets a nil receiver be reported as an index-on-nil error.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ParticleAutoDestruction obj = (ParticleAutoDestruction)o;
			float ret = obj.lifeTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lifeTime on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_lifeTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ParticleAutoDestruction obj = (ParticleAutoDestruction)o;
			// luaL_checknumber raises a Lua error when the value is not a number, so a non-number
			// never reaches the field.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.lifeTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lifeTime on a nil value");
		}
	}
}
