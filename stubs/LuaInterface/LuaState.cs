// Stands in for tolua's LuaState: one Lua 5.4 state (KeraLua) with the class registration the *Wrap
// classes call, file loading through LuaFileUtils, and the C# side of calls into Lua.
// A C# object is a userdata holding an id into `objects` (a weak cache gives the same userdata for the
// same object); its metatable is the class table of its type or nearest registered base. A class table
// holds its functions, ".get"/".set" tables (false: read-only) and ".base". A C# function never raises a
// Lua error: it returns ErrorMarker and the message, and its Lua wrapper calls error(msg, 2).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface {
    /// <summary>
    /// Runs one Lua 5.4 state where each class table goes onto its dotted global path when
    /// BeginClass runs, and bases are linked later by EndClass. Each C# function gets a Lua
    /// wrapper, and its delegate stays in a static list that Dispose does not clear. A C# error
    /// comes back as a returned marker, where tolua raises the Lua error from native code.
    /// </summary>
    public class LuaState : IDisposable {
        internal Lua lua;

        internal static readonly IntPtr ErrorMarker = Marshal.AllocHGlobal(1);
        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        // Keeps the delegates handed to native Lua from the GC.
        static readonly List<KeraLua.LuaFunction> keep = new List<KeraLua.LuaFunction>();
        static readonly KeraLua.LuaFunction gcObject = GcObject;
        // The registered method being run, for the argument checks' messages.
        internal static string currentMethod;

        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        int nextId = 1;
        readonly int helpersRef, cacheRef, genericRef;

        class ClassInfo {
            public Type baseType;
            public string name;
            public int tableRef;
        }
        readonly Dictionary<Type, ClassInfo> classes = new Dictionary<Type, ClassInfo>();
        ClassInfo current;

        const string Helpers = @"
local MARK = ...
local G, error, rawget, rawset, tostring, select, setmetatable, load =
	_G, error, rawget, rawset, tostring, select, setmetatable, load
local gmatch, concat, traceback = string.gmatch, table.concat, debug.traceback
local H = {}

local function pass(first, ...)
	if first == MARK then error((...), 2) end
	return first, ...
end

function H.wrap(f)
	return function(...) return pass(f(...)) end
end

local function lookup(C, self, k)
	local c = C
	repeat
		local v = rawget(c, k)
		if v ~= nil then return v end
		local g = rawget(c, '.get')[k]
		if g ~= nil then return g(self) end
		c = rawget(c, '.base')
	until c == nil
	return nil
end

local function assign(C, self, k, v, static)
	local c = C
	repeat
		local s = rawget(c, '.set')[k]
		if s then return s(self, v) end
		if s == false then error(""field or property '"" .. tostring(k) .. ""' is read-only"", 2) end
		c = rawget(c, '.base')
	until c == nil
	if static then return rawset(C, k, v) end
	error(""field or property '"" .. tostring(k) .. ""' does not exist"", 2)
end

function H.newclass()
	local C = {['.ud'] = true, ['.get'] = {}, ['.set'] = {}}
	C.__index = function(self, k) return lookup(C, self, k) end
	C.__newindex = function(self, k, v) return assign(C, self, k, v, false) end
	return setmetatable(C, {
		__index = function(_, k) return lookup(C, nil, k) end,
		__newindex = function(_, k, v) return assign(C, nil, k, v, true) end,
	})
end

function H.getpath(name)
	local t = G
	for part in gmatch(name, '[^%.]+') do
		t = t[part]
	end
	return t
end

function H.setpath(name, v)
	local t, last = G, nil
	for part in gmatch(name, '[^%.]+') do
		if last ~= nil then
			local n = t[last]
			if n == nil then n = {}; t[last] = n end
			t = n
		end
		last = part
	end
	t[last] = v
end

function H.traceback(msg)
	return traceback(tostring(msg), 2)
end

function H.start(read, log)
	local searchers = package.searchers
	for i = #searchers, 3, -1 do searchers[i] = nil end
	searchers[2] = function(name)
		local s, path = read(name)
		if s == nil then return ""no file '"" .. name .. ""' through LuaFileUtils"" end
		local f, err = load(s, '@' .. path)
		if f == nil then error(err, 0) end
		return f, path
	end
	dofile = function(name)
		local s, path = read(name)
		if s == nil then error('cannot open ' .. tostring(name), 2) end
		local f, err = load(s, '@' .. path)
		if f == nil then error(err, 2) end
		return f()
	end
	print = function(...)
		local n, t = select('#', ...), {...}
		for i = 1, n do t[i] = tostring(t[i]) end
		log(concat(t, '\t', 1, n))
	end
end

return H
";

        public LuaState() {
            lua = new Lua(true);
            lua.Encoding = Encoding.UTF8;
            states[lua.Handle] = this;
            Load(Encoding.UTF8.GetBytes(Helpers), "=LuaInterface");
            lua.PushLightUserData(ErrorMarker);
            CallRaw(1, 1);
            helpersRef = lua.Ref(LuaRegistry.Index);

            lua.NewTable();
            lua.NewTable();
            lua.PushString("v");
            lua.SetField(-2, "__mode");
            lua.SetMetaTable(-2);
            cacheRef = lua.Ref(LuaRegistry.Index);

            lua.NewTable();
            lua.PushBoolean(true);
            lua.SetField(-2, ".ud");
            PushWrapped(ToLua.op_ToString, "tostring");
            lua.SetField(-2, "__tostring");
            lua.PushCFunction(gcObject);
            lua.SetField(-2, "__gc");
            genericRef = lua.Ref(LuaRegistry.Index);
        }

        /// <summary>require and dofile read through LuaFileUtils, print writes to Debug.Log.</summary>
        public void Start() {
            PushHelper("start");
            PushWrapped(ReadLua, "require");
            PushWrapped(Log, "print");
            CallRaw(2, 0);
        }

        public void AddSearchPath(string fullPath) {
            LuaFileUtils.Instance.AddSearchPath(fullPath);
        }

        public void DoFile(string fileName) {
            byte[] chunk = LuaFileUtils.Instance.ReadFile(fileName);
            if (chunk == null) throw new LuaException("cannot open " + fileName);
            Load(chunk, "@" + LuaFileUtils.FilePath(fileName));
            PCall(lua.GetTop(), 0);
        }

        public void DoString(string chunk) {
            // The chunk name is always "LuaState.cs" here; tolua's DoString takes it as an
            // optional second argument with that default.
            Load(Encoding.UTF8.GetBytes(chunk), "LuaState.cs");
            PCall(lua.GetTop(), 0);
        }

        /// <summary>The function at a dotted path ("Network.OnSocket"), or null when anything on the way is missing.</summary>
        public LuaFunction GetFunction(string funcName) {
            if (!PushPath(funcName)) return null;
            LuaFunction func = lua.Type(-1) == LuaType.Function ? new LuaFunction(this, lua, -1) : null;
            lua.Pop(1);
            return func;
        }

        public LuaTable GetTable(string tableName) {
            if (!PushPath(tableName)) return null;
            LuaTable table = lua.Type(-1) == LuaType.Table ? new LuaTable(this, lua, -1) : null;
            lua.Pop(1);
            return table;
        }

        public void BeginClass(Type t, Type baseType, string name = null) {
            current = new ClassInfo { baseType = baseType, name = name ?? t.FullName };
            PushHelper("newclass");
            CallRaw(0, 1);
            lua.PushString("__gc");
            lua.PushCFunction(gcObject);
            lua.RawSet(-3);
            current.tableRef = lua.Ref(LuaRegistry.Index);
            classes[t] = current;
            PushHelper("setpath");
            lua.PushString(current.name);
            lua.RawGetInteger(LuaRegistry.Index, current.tableRef);
            CallRaw(2, 0);
        }

        public void RegFunction(string name, LuaCSFunction func) {
            lua.RawGetInteger(LuaRegistry.Index, current.tableRef);
            lua.PushString(name);
            PushWrapped(func, current.name + "." + name);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        /// <summary>A null setter makes the field read-only: assigning it raises a Lua error.</summary>
        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set) {
            lua.RawGetInteger(LuaRegistry.Index, current.tableRef);
            lua.PushString(".get");
            lua.RawGet(-2);
            lua.PushString(name);
            PushWrapped(get, current.name + "." + name);
            lua.RawSet(-3);
            lua.PushString(".set");
            lua.RawGet(-3);
            lua.PushString(name);
            if (set != null) PushWrapped(set, current.name + "." + name);
            else lua.PushBoolean(false);
            lua.RawSet(-3);
            lua.Pop(3);
        }

        /// <summary>Links every class to its nearest registered base, so the order of registration does not matter.</summary>
        public void EndClass() {
            // Unlike tolua's EndClass, which closes only the class begun last, this one relinks
            // every class registered so far. A class whose base is registered after it gets that
            // base only at a later EndClass.
            foreach (ClassInfo info in classes.Values) {
                ClassInfo parent = null;
                for (Type b = info.baseType; b != null && parent == null; b = b.BaseType) {
                    classes.TryGetValue(b, out parent);
                }
                lua.RawGetInteger(LuaRegistry.Index, info.tableRef);
                lua.PushString(".base");
                if (parent != null) lua.RawGetInteger(LuaRegistry.Index, parent.tableRef);
                else lua.PushNil();
                lua.RawSet(-3);
                lua.Pop(1);
            }
        }

        public void Dispose() {
            IntPtr handle = lua.Handle;
            lua.Close();
            states.Remove(handle);
            lua = null;
        }

        // ---- used by ToLua, LuaDLL, LuaFunction and LuaTable ----

        internal static LuaState FromMain(IntPtr L) {
            states.TryGetValue(L, out LuaState state);
            return state;
        }

        internal static LuaState Of(Lua l) {
            return FromMain(l.Handle) ?? FromMain(l.MainThread.Handle);
        }

        internal void PushUserData(Lua l, object o) {
            if (ids.TryGetValue(o, out int id)) {
                l.RawGetInteger(LuaRegistry.Index, cacheRef);
                if (l.RawGetInteger(-1, id) == LuaType.UserData) {
                    l.Remove(-2);
                    return;
                }
                l.Pop(2);
            }
            id = nextId++;
            objects[id] = o;
            ids[o] = id;
            Marshal.WriteInt32(l.NewUserData(sizeof(int)), id);
            l.RawGetInteger(LuaRegistry.Index, MetaRef(o.GetType()));
            l.SetMetaTable(-2);
            l.RawGetInteger(LuaRegistry.Index, cacheRef);
            l.PushCopy(-2);
            l.RawSetInteger(-2, id);
            l.Pop(1);
        }

        /// <summary>True when the value is one of this state's object userdata; o is then the object.</summary>
        internal bool TryGetObject(Lua l, int index, out object o) {
            o = null;
            if (l.Type(index) != LuaType.UserData) return false;
            index = l.AbsIndex(index);
            if (!l.GetMetaTable(index)) return false;
            l.PushString(".ud");
            l.RawGet(-2);
            bool ours = l.ToBoolean(-1);
            l.Pop(2);
            if (ours) objects.TryGetValue(Marshal.ReadInt32(l.ToUserData(index)), out o);
            return ours;
        }

        /// <summary>Calls the function below nargs arguments with a traceback handler; a Lua error becomes a LuaException.</summary>
        internal object[] PCall(int funcIndex, int nargs) {
            int baseTop = funcIndex - 1;
            PushHelper("traceback");
            lua.Insert(funcIndex);
            LuaStatus status = lua.PCall(nargs, -1, funcIndex);
            if (status != LuaStatus.OK) {
                string msg = lua.ToString(-1, false);
                lua.SetTop(baseTop);
                throw new LuaException(msg);
            }
            object[] results = new object[lua.GetTop() - funcIndex];
            for (int i = 0; i < results.Length; i++) {
                results[i] = ToLua.ToObject(lua, this, funcIndex + 1 + i);
            }
            lua.SetTop(baseTop);
            return results;
        }

        int MetaRef(Type t) {
            for (Type b = t; b != null; b = b.BaseType) {
                if (classes.TryGetValue(b, out ClassInfo info)) return info.tableRef;
            }
            return genericRef;
        }

        void PushHelper(string name) {
            lua.RawGetInteger(LuaRegistry.Index, helpersRef);
            lua.PushString(name);
            lua.RawGet(-2);
            lua.Remove(-2);
        }

        /// <summary>Pushes the Lua wrapper of a C# function: it turns a returned error marker into error(msg, 2).</summary>
        void PushWrapped(LuaCSFunction func, string name) {
            Binding binding = new Binding { name = name, func = func };
            KeraLua.LuaFunction native = binding.Invoke;
            keep.Add(native);
            PushHelper("wrap");
            lua.PushCFunction(native);
            CallRaw(1, 1);
        }

        /// <summary>Calls one of the own helpers, protected; a failure becomes a LuaException.</summary>
        void CallRaw(int nargs, int nresults) {
            if (lua.PCall(nargs, nresults, 0) != LuaStatus.OK) {
                string msg = lua.ToString(-1, false);
                lua.Pop(1);
                throw new LuaException(msg);
            }
        }

        void Load(byte[] chunk, string chunkName) {
            if (lua.LoadBuffer(chunk, chunkName) != LuaStatus.OK) {
                string msg = lua.ToString(-1, false);
                lua.Pop(1);
                throw new LuaException(msg);
            }
        }

        bool PushPath(string path) {
            int top = lua.GetTop();
            PushHelper("getpath");
            lua.PushString(path);
            if (lua.PCall(1, 1, 0) != LuaStatus.OK) {
                lua.SetTop(top);
                return false;
            }
            return true;
        }

        class Binding {
            public string name;
            public LuaCSFunction func;

            public int Invoke(IntPtr L) {
                string previous = currentMethod;
                currentMethod = name;
                try {
                    return func(L);
                } catch (Exception e) {
                    return LuaDLL.toluaL_exception(L, e);
                } finally {
                    currentMethod = previous;
                }
            }
        }

        static int ReadLua(IntPtr L) {
            string name = ToLua.CheckString(L, 1);
            byte[] chunk = LuaFileUtils.Instance.ReadFile(name);
            if (chunk == null) return 0;
            Lua l = LuaDLL.Api(L);
            l.PushBuffer(chunk);
            l.PushString(LuaFileUtils.FilePath(name));
            return 2;
        }

        static int Log(IntPtr L) {
            UnityEngine.Debug.Log(LuaDLL.Api(L).ToString(1, false));
            return 0;
        }

        static int GcObject(IntPtr L) {
            try {
                Lua l = LuaDLL.Api(L);
                LuaState state = Of(l);
                int id = Marshal.ReadInt32(l.ToUserData(1));
                if (state.objects.Remove(id, out object o) && state.ids.TryGetValue(o, out int now) && now == id) {
                    state.ids.Remove(o);
                }
            } catch (Exception) {
            }
            return 0;
        }
    }
}
