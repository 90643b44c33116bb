// Stands in for tolua's LuaBaseRef, LuaFunction and LuaTable: C# handles on a Lua function or table,
// kept alive in the Lua registry until Dispose.
using System;
using KeraLua;

namespace LuaInterface {
    public abstract class LuaBaseRef : IDisposable {
        internal LuaState state;
        internal int reference;

        internal LuaBaseRef(LuaState state, Lua l, int index) {
            this.state = state;
            l.PushCopy(index);
            reference = l.Ref(LuaRegistry.Index);
        }

        /// <summary>Pushes the referenced value; false when it was disposed or its state closed.</summary>
        internal bool PushTo(Lua l) {
            if (state == null || state.lua == null) return false;
            l.RawGetInteger(LuaRegistry.Index, reference);
            return true;
        }

        internal Lua Lua {
            get {
                if (state == null || state.lua == null) throw new LuaException("the Lua value was disposed");
                return state.lua;
            }
        }

        public void Dispose() {
            if (state != null && state.lua != null) state.lua.Unref(LuaRegistry.Index, reference);
            state = null;
        }
    }

    public class LuaFunction : LuaBaseRef {
        internal LuaFunction(LuaState state, Lua l, int index) : base(state, l, index) {
        }

        /// <summary>Calls the function; its results come back converted to C# objects. A Lua error becomes a LuaException.</summary>
        public object[] Call(params object[] args) {
            Lua l = Lua;
            int top = l.GetTop();
            l.CheckStack(args.Length + 3);
            PushTo(l);
            foreach (object arg in args) {
                ToLua.Push(l, state, arg);
            }
            return state.PCall(top + 1, args.Length);
        }

        public object[] Call<T1>(T1 arg1) {
            return Call(new object[] { arg1 });
        }
    }

    public class LuaTable : LuaBaseRef {
        internal LuaTable(LuaState state, Lua l, int index) : base(state, l, index) {
        }

        public int Length {
            get {
                Lua l = Lua;
                PushTo(l);
                int n = (int)l.RawLen(-1);
                l.Pop(1);
                return n;
            }
        }

        public object this[int key] {
            get {
                Lua l = Lua;
                PushTo(l);
                l.RawGetInteger(-1, key);
                object o = ToLua.ToObject(l, state, -1);
                l.Pop(2);
                return o;
            }
        }
    }
}
