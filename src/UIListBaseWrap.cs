/// <summary>
/// Exposes UIListBase to Lua through ToLua: Register declares the class, with
/// LuaFramework.LuaBaseView as its Lua base, and binds each static callback to a Lua name. The
/// callbacks then run whenever Lua calls a method or reads or writes a field on a UIListBase
/// object. Each callback gets the raw Lua state, reads the receiver from stack slot 1 and any
/// arguments from the slots after it, forwards to the matching UIListBase member, pushes any result
/// and returns how many values it pushed. Overloads are picked at runtime by argument count and,
/// for SetData, by argument type. Each callback catches C# exceptions and turns them into Lua
/// errors.
/// </summary>
public class UIListBaseWrap
{
	public UIListBaseWrap()
	{
	}
	/// <summary>
	/// Builds the Lua-side class table for UIListBase. Every RegFunction and RegVar call must sit
	/// between BeginClass and EndClass, because they add entries to the class that BeginClass
	/// opened. Lua code can only reach a name registered here; a UIListBase member with no entry
	/// stays invisible from Lua.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// 这里只绑定几个常用的方法 可以视情况继续扩展
		L.BeginClass(typeof(UIListBase), typeof(LuaFramework.LuaBaseView), null);

		// Each RegFunction pairs a Lua method name with a static callback below. Lua calls these
		// with colon syntax, e.g. list:StopCreate(), so the object arrives as the first stack
		// value.
		L.RegFunction("StopCreate", new LuaInterface.LuaCSFunction(StopCreate));
		L.RegFunction("StartCreate", new LuaInterface.LuaCSFunction(StartCreate));

		L.RegFunction("SetInitState", new LuaInterface.LuaCSFunction(SetInitState));

		 L.RegFunction("SetContentPos", new LuaInterface.LuaCSFunction(SetContentPos));
		 L.RegFunction("SetGridCount", new LuaInterface.LuaCSFunction(SetGridCount));
        L.RegFunction("InitGridItem", new LuaInterface.LuaCSFunction(InitGridItem));
        L.RegFunction("CreateTheItem", new LuaInterface.LuaCSFunction(CreateTheItem));
        L.RegFunction("SetData", new LuaInterface.LuaCSFunction(SetData));
        L.RegFunction("ModifyListData", new LuaInterface.LuaCSFunction(ModifyListData));
        L.RegFunction("UpdateData", new LuaInterface.LuaCSFunction(UpdateData));
        L.RegFunction("SelectTargetItem", new LuaInterface.LuaCSFunction(SelectTargetItem));
        L.RegFunction("ScrollRectSize", new LuaInterface.LuaCSFunction(ScrollRectSize));
        L.RegFunction("OnValueChanged", new LuaInterface.LuaCSFunction(OnValueChanged));
        L.RegFunction("ResetData", new LuaInterface.LuaCSFunction(ResetData));


        // 在lua中 真正赋值的那些变量也需要去绑定
        L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		// The __tostring metamethod uses ToLua's shared helper, so tostring(list) in Lua gives the
		// C# object's string form without a wrapper of its own in this class.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));

		// RegVar maps a Lua field to a getter and a setter callback: reading list.scrollRect runs
		// get_scrollRect and assigning list.scrollRect = x runs set_scrollRect, with the object in
		// slot 1 and, for a write, the new value in slot 2.
		L.RegVar("scrollRect", new LuaInterface.LuaCSFunction(get_scrollRect), new LuaInterface.LuaCSFunction(set_scrollRect));
		L.RegVar("content", new LuaInterface.LuaCSFunction(get_content), new LuaInterface.LuaCSFunction(set_content));
		L.RegVar("selectIndex", new LuaInterface.LuaCSFunction(get_selectIndex), new LuaInterface.LuaCSFunction(set_selectIndex));
		L.RegVar("isOneSelect", new LuaInterface.LuaCSFunction(get_isOneSelect), new LuaInterface.LuaCSFunction(set_isOneSelect));
		L.RegVar("itemList", new LuaInterface.LuaCSFunction(get_itemList), new LuaInterface.LuaCSFunction(set_itemList));
		L.RegVar("itemDataList", new LuaInterface.LuaCSFunction(get_itemDataList), new LuaInterface.LuaCSFunction(set_itemDataList));
		L.RegVar("isSubjoinItem", new LuaInterface.LuaCSFunction(get_isSubjoinItem), new LuaInterface.LuaCSFunction(set_isSubjoinItem));
		L.RegVar("IsInitAll", new LuaInterface.LuaCSFunction(get_IsInitAll), new LuaInterface.LuaCSFunction(set_IsInitAll));
		L.RegVar("ShowMinIndex", new LuaInterface.LuaCSFunction(get_ShowMinIndex), new LuaInterface.LuaCSFunction(set_ShowMinIndex));
		L.RegVar("ShowMaxIndex", new LuaInterface.LuaCSFunction(get_ShowMaxIndex), new LuaInterface.LuaCSFunction(set_ShowMaxIndex));
		L.RegVar("itemSize", new LuaInterface.LuaCSFunction(get_itemSize), new LuaInterface.LuaCSFunction(set_itemSize));
		L.RegVar("rollCount", new LuaInterface.LuaCSFunction(get_rollCount), new LuaInterface.LuaCSFunction(set_rollCount));
		L.RegVar("columnsCount", new LuaInterface.LuaCSFunction(get_columnsCount), new LuaInterface.LuaCSFunction(set_columnsCount));
		L.RegVar("gridItem", new LuaInterface.LuaCSFunction(get_gridItem), new LuaInterface.LuaCSFunction(set_gridItem));
		L.RegVar("onListItemClick", new LuaInterface.LuaCSFunction(get_onListItemClick), new LuaInterface.LuaCSFunction(set_onListItemClick));
		L.RegVar("setDataFun", new LuaInterface.LuaCSFunction(get_setDataFun), new LuaInterface.LuaCSFunction(set_setDataFun));
		// count and maxCount get a null setter, so Lua can read them but this binding gives no way
		// to assign them.
		L.RegVar("count", new LuaInterface.LuaCSFunction(get_count), null);
		L.RegVar("maxCount", new LuaInterface.LuaCSFunction(get_maxCount), null);
		// Content is registered as a field of its own next to lower-case content; the two names
		// map to separate UIListBase members, and each keeps its own getter and setter.
		L.RegVar("Content", new LuaInterface.LuaCSFunction(get_Content), new LuaInterface.LuaCSFunction(set_Content));
		
		// Closes the class opened by BeginClass; no registration for UIListBase may follow this
		// call.
		L.EndClass();
	}
	/// <summary>
	/// The MonoPInvokeCallback attribute lets this static method be handed to native Lua as a C
	/// function pointer on AOT platforms. The int it returns is the number of values left on the
	/// Lua stack as results; 0 here means the Lua call returns nothing.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StopCreate(System.IntPtr L)
	{
		try
		{
			// Exactly one stack value, the receiver, is allowed. A dot call without self,
			// list.StopCreate(), gives a count of 0 and raises a Lua error before UIListBase is
			// touched.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject confirms slot 1 holds a UIListBase, or a subclass, before the cast, so a
			// wrong receiver becomes a Lua argument error instead of an InvalidCastException.
			UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
			obj.StopCreate();
			return 0;
		}
		catch (System.Exception e)
		{
			// An exception thrown inside UIListBase.StopCreate is caught here and reported as a
			// Lua error, so it reaches the Lua caller and does not unwind through native Lua
			// frames.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StartCreate(System.IntPtr L)
	{
		try
		{
			// Same single-value contract as StopCreate: only the receiver, no arguments.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
			obj.StartCreate();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Imitates C# optional parameters. The number of stack values, 4 to 8 including the receiver,
	/// picks how many trailing arguments are forwarded, and the C# defaults fill the rest.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetInitState(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values the call pushed, receiver included. For
			// list:SetInitState(fn, goA, goB) that is 1 + 3 = 4, which selects the first branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Every branch reads the same first three arguments: a Lua function in slot 2 and two
			// GameObjects in slots 3 and 4. Only the count of trailing values differs between
			// branches.
			if (count == 4)
			{   
				 UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
                // CheckLuaFunction raises a Lua error if slot 2 is not a function, so the callback
                // reaching UIListBase is always a LuaFunction wrapper.
                LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
                UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
                UnityEngine.GameObject arg2 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 4, typeof(UnityEngine.GameObject));
                obj.SetInitState(arg0, arg1, arg2);//跳过默认参数值
                return 0;
			}
			else if (count == 5)
			{
				UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
                LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
                UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
                UnityEngine.GameObject arg2 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 4, typeof(UnityEngine.GameObject));
                // Lua numbers are doubles, and the C# cast truncates toward zero, so 3.9 becomes 3
                // and -1.5 becomes -1. luaL_checknumber raises a Lua error for a value that is not
                // a number or a numeric string; "5" is accepted and read as 5.
                int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
                obj.SetInitState(arg0, arg1, arg2, arg3);
                return 0;
			}
			else if (count == 6)
			{
				UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
                LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
                UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
                UnityEngine.GameObject arg2 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 4, typeof(UnityEngine.GameObject));
                int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
                // Trailing arguments fill parameters strictly in order. Lua cannot skip one, so to
                // pass the sixth value it must also pass the fourth and fifth, e.g.
                // list:SetInitState(fn, a, b, 0, 2, true).
                int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
                obj.SetInitState(arg0, arg1, arg2, arg3, arg4);
                return 0;
			}
			else  if (count == 7)
			{
				UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
                LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
                UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
                UnityEngine.GameObject arg2 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 4, typeof(UnityEngine.GameObject));
                int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
                int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
                // Slot 7 is read with the checking boolean reader, so this branch expects a
                // boolean here instead of the lenient truthiness of lua_toboolean.
                bool arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
                obj.SetInitState(arg0, arg1, arg2, arg3, arg4, arg5);
                return 0;
			}
			else if (count == 8)
			{
				UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
                LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
                UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
                UnityEngine.GameObject arg2 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 4, typeof(UnityEngine.GameObject));
                int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
                int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
                bool arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
                bool arg6 = LuaInterface.LuaDLL.luaL_checkboolean(L, 8);
                // The widest branch forwards all seven arguments, so no C# default is used.
                obj.SetInitState(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
                return 0;
			}

			// Reached for any count outside 4 to 8, e.g. a call with only the receiver and the
			// function (count 3) or one with an extra trailing value (count 9).
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UIListBase.SetInitState");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int SetContentPos(System.IntPtr L)
    {
        try
        {
            // Two stack values: the receiver and a position.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
            // ToVector3 turns the Lua value in slot 2 into a UnityEngine.Vector3 struct. The
            // struct is passed by value, so SetContentPos works on its own copy.
            UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
            obj.SetContentPos(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int SetGridCount(System.IntPtr L)
    {
        try
        {
            // SetGridCount takes no arguments from Lua; only the receiver is allowed.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
            obj.SetGridCount();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int InitGridItem(System.IntPtr L)
    {
        try
        {
            // Same receiver-only contract as SetGridCount.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
            obj.InitGridItem();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int CreateTheItem(System.IntPtr L)
    {
        try
        {
            // Three values: receiver plus two numbers. Both are truncated to int the same way, so
            // CreateTheItem(1.9, 2.2) reaches C# as (1, 2).
            LuaInterface.ToLua.CheckArgsCount(L, 3);
            UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
            obj.CreateTheItem(arg0, arg1);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int SetData(System.IntPtr L)
    {
        try
        {
            // Overloads are matched by count first and then by the Lua types at slot 2 onward,
            // trying branches top to bottom; the first match wins.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            // The int overload is tested before the list overload. A Lua number at slot 2
            // therefore always takes this branch, and a list object only matches the next one.
            if (count == 2 && LuaInterface.TypeChecker.CheckTypes<int>(L, 2))
            {
                UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
                // The unchecked lua_tonumber is enough here because CheckTypes has already
                // confirmed slot 2 is a number.
                int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
                obj.SetData(arg0);
                return 0;
            }
            else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<System.Collections.Generic.List<UIListItemData>>(L, 2))
            {
                UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
                // ToObject skips a second type check because CheckTypes<List<UIListItemData>> has
                // just confirmed slot 2 holds that list type.
                System.Collections.Generic.List<UIListItemData> arg0 = (System.Collections.Generic.List<UIListItemData>)LuaInterface.ToLua.ToObject(L, 2);
                obj.SetData(arg0);
                return 0;
            }
            else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<System.Collections.Generic.List<UIListItemData>, bool>(L, 2))
            {
                UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
                System.Collections.Generic.List<UIListItemData> arg0 = (System.Collections.Generic.List<UIListItemData>)LuaInterface.ToLua.ToObject(L, 2);
                // The bool has already been type-checked with the list in the branch condition, so
                // the plain lua_toboolean reader is used.
                bool arg1 = LuaInterface.LuaDLL.lua_toboolean(L, 3);
                obj.SetData(arg0, arg1);
                return 0;
            }
            else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<int, bool>(L, 2))
            {
                // Three values with a number then a boolean; this branch is tested after the
                // list-plus-bool one, and the two cannot both match because slot 2 is either a
                // number or a list.
                UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
                int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
                bool arg1 = LuaInterface.LuaDLL.lua_toboolean(L, 3);
                obj.SetData(arg0, arg1);
                return 0;
            }

            // Reached when no branch matched, e.g. four stack values, or a string at slot 2 where
            // a number or list was expected.
            return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UIListBase.SetData");
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int ModifyListData(System.IntPtr L)
    {
        try
        {
            // Unlike SetData, only the list form is bound. Slot 2 must be a List<UIListItemData>,
            // and a number there raises a Lua error through CheckObject.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
            System.Collections.Generic.List<UIListItemData> arg0 = (System.Collections.Generic.List<UIListItemData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UIListItemData>));
            obj.ModifyListData(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int UpdateData(System.IntPtr L)
    {
        try
        {
            // Four values: receiver, two numbers truncated to int, then a boolean. All four are
            // required; no shorter form is registered.
            LuaInterface.ToLua.CheckArgsCount(L, 4);
            UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
            // A missing or non-boolean fourth value fails here, before UIListBase.UpdateData runs.
            bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
            obj.UpdateData(arg0, arg1, arg2);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int SelectTargetItem(System.IntPtr L)
    {
        try
        {
            // Receiver plus one number. SelectTargetItem(2.8) reaches C# as 2 after truncation.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.SelectTargetItem(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int ScrollRectSize(System.IntPtr L)
    {
        try
        {
            // Receiver-only, like SetGridCount and InitGridItem.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
            obj.ScrollRectSize();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int OnValueChanged(System.IntPtr L)
    {
        try
        {
            // Two values: the receiver and a 2D value.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
            // ToVector2 copies slot 2 into a Vector2 struct, so OnValueChanged gets its own copy
            // and cannot change the Lua value.
            UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
            obj.OnValueChanged(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int ResetData(System.IntPtr L)
    {
        try
        {
            // Count picks the overload: one value calls the parameterless ResetData, two values
            // pass a boolean.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            // With only the receiver, the C# side picks its parameterless form, or its defaults,
            // unchanged from Lua.
            if (count == 1)
            {
                UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
                obj.ResetData();
                return 0;
            }
            else if (count == 2)
            {
                UIListBase obj = (UIListBase)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIListBase));
                // A non-boolean second value raises a Lua error here instead of being read as
                // truthy.
                bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
                obj.ResetData(arg0);
                return 0;
            }

            // Three or more values, or none at all, reach this error.
            return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UIListBase.ResetData");
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    // 默认的luabaseview里 有替换过==的逻辑 这些变量 需要绑定防止报错
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int op_Equality(System.IntPtr L)
	{
		try
		{
			// Lua's __eq hands both operands, so exactly two values are expected.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does not check the type; if either operand is not a UnityEngine.Object the
			// cast throws InvalidCastException, which the catch turns into a Lua error.
			UnityEngine.Object obj1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Both operands are typed as UnityEngine.Object, so Unity's overloaded == decides the
			// result, and Unity treats a destroyed object as equal to null.
			bool o = obj1 == obj2;
			// The single boolean result is pushed, and 1 is returned so Lua sees one result from
			// the comparison.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getters share one pattern: read the receiver from slot 1, push the member's value and return
	/// 1 so Lua gets that one value as the field's value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_scrollRect(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass the receiver, still null if reading
		// it failed or if Lua passed nil, to the error reporter along with the nil-index message.
		object o = null;
		
		try
		{
			// ToObject does no type check. If slot 1 is nil, obj is null and the member access
			// throws NullReferenceException, which the catch reports with the message naming the
			// field.
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			UnityEngine.UI.ScrollRect ret = obj.scrollRect;
			// Push sends the ScrollRect to Lua as a reference to the same component, so a change
			// through it in Lua reaches the component on the list.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollRect on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_content(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Lower-case content is read here; get_Content further down reads the separate Content
			// member.
			UnityEngine.Transform ret = obj.content;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index content on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_selectIndex(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			int ret = obj.selectIndex;
			// Integers go back through lua_pushinteger, so Lua sees selectIndex as an integer
			// value.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index selectIndex on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isOneSelect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			bool ret = obj.isOneSelect;
			// Booleans go back as Lua booleans, so an unset flag reads as false, not nil.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isOneSelect on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_itemList(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// The dictionary maps string keys to UIListItemBase and is pushed through PushSealed
			// as a C# object. Lua gets a handle to the same dictionary, not a Lua table copy.
			System.Collections.Generic.Dictionary<string, UIListItemBase> ret = obj.itemList;
			// Because Lua holds the same dictionary, adding or removing entries through this
			// handle changes obj.itemList directly without a call to set_itemList.
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index itemList on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_itemDataList(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// As with itemList, Lua gets the same List<UIListItemData> object, so changes made
			// through it from Lua change obj.itemDataList directly.
			System.Collections.Generic.List<UIListItemData> ret = obj.itemDataList;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index itemDataList on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isSubjoinItem(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Same boolean pattern as isOneSelect.
			bool ret = obj.isSubjoinItem;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isSubjoinItem on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsInitAll(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Reads the IsInitAll flag with the same boolean pattern.
			bool ret = obj.IsInitAll;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsInitAll on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ShowMinIndex(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// ShowMinIndex and ShowMaxIndex are read independently; nothing here keeps the minimum
			// at or below the maximum.
			int ret = obj.ShowMinIndex;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ShowMinIndex on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ShowMaxIndex(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Read on its own; a Lua script that needs both bounds makes two separate field reads.
			int ret = obj.ShowMaxIndex;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ShowMaxIndex on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_itemSize(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Vector2 is a struct, so Lua receives a copy. Changing list.itemSize.x in Lua leaves
			// the C# value alone; the whole vector must be assigned back through set_itemSize.
			UnityEngine.Vector2 ret = obj.itemSize;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index itemSize on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_rollCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Pushed as an integer, like the other int fields.
			int ret = obj.rollCount;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rollCount on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_columnsCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// columnsCount is read on its own, with no checks against rollCount or other fields.
			int ret = obj.columnsCount;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index columnsCount on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_gridItem(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			UnityEngine.GameObject ret = obj.gridItem;
			// The prefab-like gridItem GameObject is pushed with PushSealed, the variant this
			// class uses for GameObject, List and Dictionary values.
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index gridItem on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onListItemClick(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// The stored LuaFunction wrapper is pushed back with PushObject, so Lua gets the
			// function last assigned through set_onListItemClick or SetInitState, if any.
			LuaInterface.LuaFunction ret = obj.onListItemClick;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onListItemClick on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_setDataFun(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Same as onListItemClick: the LuaFunction kept on the C# side is handed back to Lua.
			LuaInterface.LuaFunction ret = obj.setDataFun;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index setDataFun on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_count(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// count has no setter registered, so this getter is the only Lua access to it.
			int ret = obj.count;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index count on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_maxCount(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Read-only from Lua, like count.
			int ret = obj.maxCount;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index maxCount on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Content(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Reads upper-case Content, a separate member from lower-case content read by
			// get_content.
			UnityEngine.Transform ret = obj.Content;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Content on a nil value");
		}
	}
	/// <summary>
	/// Setters share one pattern: receiver in slot 1, new value in slot 2, assign, and return 0
	/// because an assignment gives Lua no value. A nil receiver produces the same nil-index message
	/// as the getters, even though this is a write.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_scrollRect(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// CheckObject raises a Lua error unless slot 2 holds a ScrollRect, so a wrong type
			// never reaches the field.
			UnityEngine.UI.ScrollRect arg0 = (UnityEngine.UI.ScrollRect)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.UI.ScrollRect));
			obj.scrollRect = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollRect on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_content(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Writes lower-case content only; Content is set through set_Content.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Transform));
			obj.content = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index content on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_selectIndex(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// The new index is truncated to int, so list.selectIndex = 4.7 stores 4. No range
			// check is made against the list size here.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.selectIndex = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index selectIndex on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_isOneSelect(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// A non-boolean value raises a Lua error instead of being read as truthy.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.isOneSelect = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isOneSelect on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_itemList(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Slot 2 must be a C# Dictionary<string, UIListItemBase>. A plain Lua table fails
			// CheckObject, so Lua can only assign a dictionary it got from C#, e.g. from
			// get_itemList.
			System.Collections.Generic.Dictionary<string, UIListItemBase> arg0 = (System.Collections.Generic.Dictionary<string, UIListItemBase>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, UIListItemBase>));
			obj.itemList = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index itemList on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_itemDataList(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Replaces the whole list reference; the old list object is no longer held by obj once
			// this runs.
			System.Collections.Generic.List<UIListItemData> arg0 = (System.Collections.Generic.List<UIListItemData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UIListItemData>));
			obj.itemDataList = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index itemDataList on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_isSubjoinItem(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Stored as given, with no other field updated at the same time.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.isSubjoinItem = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isSubjoinItem on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsInitAll(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Boolean assignment for IsInitAll with the same checking reader as the other flags.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.IsInitAll = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsInitAll on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ShowMinIndex(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// The value is truncated to int, and no check against ShowMaxIndex is made.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.ShowMinIndex = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ShowMinIndex on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ShowMaxIndex(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Same truncation as ShowMinIndex; the bound is stored without validation.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.ShowMaxIndex = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ShowMaxIndex on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_itemSize(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// ToVector2 builds a fresh struct from slot 2, so assigning a whole vector is the only
			// way Lua changes itemSize.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			obj.itemSize = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index itemSize on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_rollCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Truncated to int, so 2.9 stores 2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.rollCount = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rollCount on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_columnsCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Truncated to int like rollCount.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.columnsCount = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index columnsCount on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_gridItem(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Slot 2 must be a GameObject; CheckObject raises a Lua error for any other type.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.gridItem = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index gridItem on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onListItemClick(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// CheckLuaFunction requires a function in slot 2, so this field can be set to a
			// function but not to nil from here.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onListItemClick = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onListItemClick on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_setDataFun(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			// Same as onListItemClick: only a Lua function is accepted and its wrapper is stored
			// on the object.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.setDataFun = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index setDataFun on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Content(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIListBase obj = (UIListBase)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Transform));
			// Writes upper-case Content; lower-case content is left unchanged.
			obj.Content = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Content on a nil value");
		}
	}
}
