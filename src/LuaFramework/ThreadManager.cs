/*
 * A Manager component with no fields or methods of its own.
 */
namespace LuaFramework {
    public class ThreadManager : Manager {
    }
}
