namespace LuaFramework {
    public class GameManager : Manager {
        /// <summary>
        /// True once Lua runs; the SDK callbacks reach Lua only then.
        /// </summary>
        public static bool initialize = false;
    }
}
