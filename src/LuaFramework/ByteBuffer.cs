using System.Text;

namespace LuaFramework {
    /// <summary>
    /// A socket message's body. Lua's tostring (print) shows it as UTF-8 text.
    /// </summary>
    public class ByteBuffer {
        private byte[] data;

        public ByteBuffer(byte[] data) {
            this.data = data;
        }

        public override string ToString() {
            return Encoding.UTF8.GetString(data);
        }
    }
}
