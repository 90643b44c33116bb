/*
 * Calls the Lua function last passed to LuaFun every frame; passing null stops it.
 */
using UnityEngine;
using LuaInterface;

public class FixUpdateManager : MonoBehaviour {
	private static LuaFunction func = null;

	public static void LuaFun(LuaFunction f = null) {
		func = f;
	}


	void Update () {
		if (func != null) {
			func.Call();
		}
	}
}
