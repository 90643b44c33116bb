/*
 * Forwards a socket message to Lua. A non-null body must be a KeyValuePair<int, ByteBuffer>, and
 * its key and buffer go to Network.OnSocket.
 */
using LuaFramework;
using System.Collections.Generic;

public class SocketCommand : ControllerCommand {

    public SocketCommand() : base() {
    }

    public override void Execute(IMessage message) {
        object data = message.Body;
        if (data == null)
        {
            return;
        }
        KeyValuePair<int, ByteBuffer> buffer = (KeyValuePair<int, ByteBuffer>)data;
        int cmd = buffer.Key;
        Util.CallMethod("Network", "OnSocket", cmd, buffer.Value);
    }
}
