/// <summary>
/// Exposes LuaBehaviour to Lua scripts through ToLua. Register declares the class with LuaBaseView
/// as its base and binds a Show method, equality and string metamethods, and two properties, each
/// with a getter and a setter. Each bound function reads the instance from stack index 1 and any
/// value from index 2, calls into the C# object, pushes any result, and returns how many values it
/// pushed. Exceptions are caught and handed to toluaL_exception instead of escaping the callback.
/// </summary>
public class LuaFramework_LuaBehaviourWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the registration that EndClass closes, so every RegFunction and RegVar
		// in between attaches to LuaBehaviour's class table.
		L.BeginClass(typeof(LuaFramework.LuaBehaviour), typeof(LuaFramework.LuaBaseView));
		L.RegFunction("Show", new LuaInterface.LuaCSFunction(LuaFramework_LuaBehaviourWrap.Show));
		// Lua's == on two such objects is routed to op_Equality, while tostring uses ToLua's
		// shared helper.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(LuaFramework_LuaBehaviourWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("pathName", new LuaInterface.LuaCSFunction(LuaFramework_LuaBehaviourWrap.get_pathName), new LuaInterface.LuaCSFunction(LuaFramework_LuaBehaviourWrap.set_pathName));
		L.RegVar("rootAb", new LuaInterface.LuaCSFunction(LuaFramework_LuaBehaviourWrap.get_rootAb), new LuaInterface.LuaCSFunction(LuaFramework_LuaBehaviourWrap.set_rootAb));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Show(System.IntPtr L)
	{
		int result;
		try
		{
			// Show takes exactly one argument, the instance, so a Lua call must pass it, as a
			// colon call does.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.LuaBehaviour luaBehaviour = (LuaFramework.LuaBehaviour)LuaInterface.ToLua.CheckObject<LuaFramework.LuaBehaviour>(L, 1);
			luaBehaviour.Show();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both sides are cast to UnityEngine.Object so the comparison uses Unity's overloaded
			// == rather than plain reference equality.
			UnityEngine.Object left = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object right = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool b = left == right;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			// One boolean was pushed, so 1 is returned; Show pushes nothing and returns 0.
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_pathName(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// The getters do no type check here, so a nil or foreign object makes the cast or the
			// member access throw. Because o is declared outside the try, the catch can pass it to
			// toluaL_exception with the nil-index message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LuaBehaviour luaBehaviour = (LuaFramework.LuaBehaviour)o;
			string s = luaBehaviour.pathName;
			LuaInterface.LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index pathName on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_rootAb(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LuaBehaviour luaBehaviour = (LuaFramework.LuaBehaviour)o;
			bool rootAb = luaBehaviour.rootAb;
			LuaInterface.LuaDLL.lua_pushboolean(L, rootAb);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rootAb on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_pathName(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LuaBehaviour luaBehaviour = (LuaFramework.LuaBehaviour)o;
			// Argument 2 holds the value being assigned, while argument 1 is the instance.
			string pathName = LuaInterface.ToLua.CheckString(L, 2);
			luaBehaviour.pathName = pathName;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index pathName on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_rootAb(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LuaBehaviour luaBehaviour = (LuaFramework.LuaBehaviour)o;
			// Argument 2 is read with luaL_checkboolean before it is assigned.
			bool rootAb = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			luaBehaviour.rootAb = rootAb;
			// Setters push nothing back to Lua, hence 0.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rootAb on a nil value");
		}
		return result;
	}
}
