// Stands in for tolua's LuaDLL (the raw Lua C API as the wraps call it), its LuaCSFunction delegate,
// MonoPInvokeCallbackAttribute and LuaException, over KeraLua (real Lua 5.4).
// Nothing here raises a Lua error: luaL_check* throw a LuaException, toluaL_exception/luaL_throw hand
// back an error marker and the message, which the Lua wrapper raises (see LuaState).
using System;
using KeraLua;

namespace LuaInterface {
    public delegate int LuaCSFunction(IntPtr luaState);

    public sealed class MonoPInvokeCallbackAttribute : Attribute {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public class LuaException : Exception {
        public LuaException(string message) : base(message) { }
    }

    public static class LuaDLL {
        /// <summary>The KeraLua view of a state or thread pointer.</summary>
        internal static Lua Api(IntPtr L) {
            LuaState state = LuaState.FromMain(L);
            return state != null ? state.lua : Lua.FromIntPtr(L);
        }

        public static int lua_gettop(IntPtr L) {
            return Api(L).GetTop();
        }

        public static void lua_pushboolean(IntPtr L, bool value) {
            Api(L).PushBoolean(value);
        }

        public static void lua_pushstring(IntPtr L, string value) {
            Lua lua = Api(L);
            if (value == null) lua.PushNil();
            else lua.PushString(value);
        }

        public static void lua_pushnumber(IntPtr L, double value) {
            Api(L).PushNumber(value);
        }

        public static void lua_pushinteger(IntPtr L, long value) {
            Api(L).PushInteger(value);
        }

        public static double lua_tonumber(IntPtr L, int index) {
            return Api(L).ToNumber(index);
        }

        public static bool lua_toboolean(IntPtr L, int index) {
            return Api(L).ToBoolean(index);
        }

        public static double luaL_checknumber(IntPtr L, int index) {
            Lua lua = Api(L);
            if (!lua.IsNumber(index)) throw ToLua.ArgError(lua, index, "number");
            return lua.ToNumber(index);
        }

        public static bool luaL_checkboolean(IntPtr L, int index) {
            Lua lua = Api(L);
            if (lua.Type(index) != LuaType.Boolean) throw ToLua.ArgError(lua, index, "boolean");
            return lua.ToBoolean(index);
        }

        /// <summary>msg when given and the indexed object o is nil or destroyed, else the exception's message.</summary>
        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null) {
            bool nil = o == null || (o is UnityEngine.Object uo && uo == null);
            string text = nil && msg != null ? msg : e.Message;
            return luaL_throw(L, text);
        }

        /// <summary>Pushes the error marker and the message; the caller returns the count to Lua.</summary>
        public static int luaL_throw(IntPtr L, string message) {
            Lua lua = Api(L);
            lua.PushLightUserData(LuaState.ErrorMarker);
            lua.PushString(message);
            return 2;
        }
    }
}
