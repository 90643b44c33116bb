// Stands in for tolua's ToLua (values between C# and the Lua stack) and TypeChecker (the overload tests
// of the wraps), over KeraLua. The Check* functions throw a LuaException, never a Lua error.
// Destroyed engine objects go to Lua as nil, Vector2/Vector3 as tables {x, y[, z]}, numbers come back as double.
using System;
using KeraLua;
using UnityEngine;

namespace LuaInterface {
    /// <summary>
    /// A Vector2 or Vector3 goes to Lua as a plain table with no metatable, unlike tolua's Lua-side
    /// value types. On the way back, any table with numeric x and y fields, plus z, becomes a
    /// Vector2 or Vector3, where tolua goes by the table's metatable.
    /// </summary>
    public static class ToLua {
        public static void Push(IntPtr L, object o) {
            Lua l = LuaDLL.Api(L);
            Push(l, LuaState.Of(l), o);
        }

        public static void PushObject(IntPtr L, object o) {
            Push(L, o);
        }

        public static void PushSealed(IntPtr L, object o) {
            Push(L, o);
        }

        public static object ToObject(IntPtr L, int stackPos) {
            Lua l = LuaDLL.Api(L);
            return ToObject(l, LuaState.Of(l), stackPos);
        }

        public static T CheckObject<T>(IntPtr L, int stackPos) where T : class {
            return (T)CheckObject(L, stackPos, typeof(T));
        }

        /// <summary>nil gives null; otherwise the value must be of type t.</summary>
        public static object CheckObject(IntPtr L, int stackPos, Type t) {
            Lua l = LuaDLL.Api(L);
            if (l.IsNoneOrNil(stackPos)) return null;
            object o = ToObject(l, LuaState.Of(l), stackPos);
            if (t.IsInstanceOfType(o)) return o;
            throw ArgError(l, stackPos, t.Name);
        }

        public static string CheckString(IntPtr L, int stackPos) {
            Lua l = LuaDLL.Api(L);
            if (!l.IsStringOrNumber(stackPos)) throw ArgError(l, stackPos, "string");
            return l.ToString(stackPos, false);
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos) {
            Lua l = LuaDLL.Api(L);
            if (l.IsNoneOrNil(stackPos)) return null;
            if (l.Type(stackPos) != LuaType.Function) throw ArgError(l, stackPos, "function");
            return new LuaFunction(LuaState.Of(l), l, stackPos);
        }

        public static LuaTable CheckLuaTable(IntPtr L, int stackPos) {
            Lua l = LuaDLL.Api(L);
            if (l.IsNoneOrNil(stackPos)) return null;
            if (l.Type(stackPos) != LuaType.Table) throw ArgError(l, stackPos, "table");
            return new LuaTable(LuaState.Of(l), l, stackPos);
        }

        /// <summary>A Lua function as a System.Action (the only T called); nil gives null.</summary>
        public static T CheckDelegate<T>(IntPtr L, int stackPos) where T : Delegate {
            LuaFunction func = CheckLuaFunction(L, stackPos);
            // Only an Action is built, so a T other than Action or one of its base classes fails
            // the cast with InvalidCastException, where tolua builds a delegate of the asked type.
            // The Lua results of the call are dropped.
            return func == null ? null : (T)(Delegate)new Action(() => func.Call());
        }

        public static Vector2 ToVector2(IntPtr L, int stackPos) {
            Lua l = LuaDLL.Api(L);
            if (l.Type(stackPos) != LuaType.Table) return default(Vector2);
            stackPos = l.AbsIndex(stackPos);
            return new Vector2((float)Field(l, stackPos, "x"), (float)Field(l, stackPos, "y"));
        }

        public static Vector3 ToVector3(IntPtr L, int stackPos) {
            Lua l = LuaDLL.Api(L);
            if (l.Type(stackPos) != LuaType.Table) return default(Vector3);
            stackPos = l.AbsIndex(stackPos);
            return new Vector3((float)Field(l, stackPos, "x"), (float)Field(l, stackPos, "y"), (float)Field(l, stackPos, "z"));
        }

        public static void CheckArgsCount(IntPtr L, int count) {
            int n = LuaDLL.lua_gettop(L);
            if (n != count) {
                throw new LuaException(string.Format("no overload for method '{0}' takes {1} arguments", LuaState.currentMethod, n));
            }
        }

        public static int op_ToString(IntPtr L) {
            LuaDLL.lua_pushstring(L, ToObject(L, 1).ToString());
            return 1;
        }

        // ---- shared with LuaState, LuaFunction, LuaTable ----

        internal static void Push(Lua l, LuaState state, object o) {
            switch (o) {
                case null:
                    l.PushNil();
                    return;
                case UnityEngine.Object uo when uo == null:
                    l.PushNil();
                    return;
                case bool b:
                    l.PushBoolean(b);
                    return;
                case string s:
                    l.PushString(s);
                    return;
                case float or double:
                    l.PushNumber(Convert.ToDouble(o));
                    return;
                case int i:
                    l.PushInteger(i);
                    return;
                case LuaBaseRef r:
                    if (!r.PushTo(l)) l.PushNil();
                    return;
                case Vector2 v2:
                    l.CreateTable(0, 2);
                    SetField(l, "x", v2.x);
                    SetField(l, "y", v2.y);
                    return;
                case Vector3 v3:
                    l.CreateTable(0, 3);
                    SetField(l, "x", v3.x);
                    SetField(l, "y", v3.y);
                    SetField(l, "z", v3.z);
                    return;
            }
            state.PushUserData(l, o);
        }

        internal static object ToObject(Lua l, LuaState state, int index) {
            switch (l.Type(index)) {
                case LuaType.Boolean:
                    return l.ToBoolean(index);
                case LuaType.Number:
                    return l.ToNumber(index);
                case LuaType.String:
                    return l.ToString(index, false);
                case LuaType.Function:
                    return new LuaFunction(state, l, index);
                case LuaType.Table:
                    index = l.AbsIndex(index);
                    double? x = Field(l, index, "x"), y = Field(l, index, "y"), z = Field(l, index, "z");
                    if (x != null && y != null && z != null) return new Vector3((float)x, (float)y, (float)z);
                    if (x != null && y != null) return new Vector2((float)x, (float)y);
                    return null;
                case LuaType.UserData:
                    state.TryGetObject(l, index, out object o);
                    return o;
            }
            return null;
        }

        internal static LuaException ArgError(Lua l, int stackPos, string expected) {
            string got = l.TypeName(l.Type(stackPos));
            if (LuaState.Of(l).TryGetObject(l, stackPos, out object o) && o != null) got = o.GetType().Name;
            return new LuaException(string.Format("bad argument #{0} to '{1}' ({2} expected, got {3})", stackPos, LuaState.currentMethod, expected, got));
        }

        /// <summary>The numeric field of the table at an absolute index, read raw; null when it is not a number.</summary>
        static double? Field(Lua l, int table, string key) {
            l.PushString(key);
            l.RawGet(table);
            double? v = l.Type(-1) == LuaType.Number ? l.ToNumber(-1) : (double?)null;
            l.Pop(1);
            return v;
        }

        static void SetField(Lua l, string key, double value) {
            l.PushString(key);
            l.PushNumber(value);
            l.RawSet(-3);
        }
    }

    public static class TypeChecker {
        public static bool CheckTypes<T1>(IntPtr L, int begin) {
            return CheckType(L, begin, typeof(T1));
        }

        public static bool CheckTypes<T1, T2>(IntPtr L, int begin) {
            return CheckType(L, begin, typeof(T1)) && CheckType(L, begin + 1, typeof(T2));
        }

        /// <summary>A number type needs a number, bool a boolean, a class a userdata of it or nil.</summary>
        static bool CheckType(IntPtr L, int pos, Type t) {
            Lua l = LuaDLL.Api(L);
            LuaType lt = l.Type(pos);
            if (t == typeof(bool)) return lt == LuaType.Boolean;
            // string is not primitive, so a Lua string fails CheckTypes<string> here and only nil
            // passes, unlike tolua, which accepts a Lua string.
            if (t.IsPrimitive) return lt == LuaType.Number;
            if (lt == LuaType.Nil) return true;
            return LuaState.Of(l).TryGetObject(l, pos, out object o) && t.IsInstanceOfType(o);
        }
    }
}
