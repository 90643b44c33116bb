namespace LuaFramework {
    public class ByteBuffer {
    }
}
