/*
 * An empty MonoBehaviour in LuaFramework, with no behaviour of its own.
 */
using UnityEngine;

namespace LuaFramework {
    public class AppView : MonoBehaviour {
    }
}
