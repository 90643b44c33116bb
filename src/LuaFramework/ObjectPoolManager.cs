/*
 * A Manager component that declares no members of its own here.
 */
namespace LuaFramework {
    public class ObjectPoolManager : Manager {
    }
}
