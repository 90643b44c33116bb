// Stands in for the game's socket server. Listens on 127.0.0.1 at the port given (0: a free one, printed)
// and sends each line "command text" of its standard input to every client, framed as a 4-byte body length
// and a 4-byte command id (both big-endian), then the body in UTF-8. Ends when its input ends.
// Usage: SocketServer PORT
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
List<TcpClient> clients = new List<TcpClient>();
new Thread(() => {
    while (true) {
        TcpClient client = listener.AcceptTcpClient();
        lock (clients) clients.Add(client);
        Console.WriteLine("client connected");
    }
}) { IsBackground = true }.Start();

string line;
while ((line = Console.ReadLine()) != null) {
    string[] parts = line.Split(' ', 2);
    if (!int.TryParse(parts[0], out int cmd)) {
        Console.WriteLine("expected: command text");
        continue;
    }
    byte[] body = Encoding.UTF8.GetBytes(parts.Length > 1 ? parts[1] : "");
    byte[] frame = new byte[8 + body.Length];
    BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
    BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), cmd);
    body.CopyTo(frame, 8);
    lock (clients) {
        clients.RemoveAll(client => {
            try { client.GetStream().Write(frame); return false; }
            catch (Exception) { client.Close(); return true; }
        });
        Console.WriteLine("sent " + cmd + " to " + clients.Count + " client(s)");
    }
}
lock (clients) clients.ForEach(client => client.Close());
