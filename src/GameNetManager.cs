using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using LuaFramework;
using UnityEngine;

/// <summary>
/// Registers SocketCommand and, when AppConst.SocketAddress and SocketPort are set, reads the server's
/// messages on a thread: each is a 4-byte body length and a 4-byte command id (both big-endian), then
/// the body. Update hands the queued messages to SocketCommand; a refused or lost connection is logged.
/// </summary>
public class GameNetManager : MonoBehaviour {
    private TcpClient client;
    private Queue<KeyValuePair<int, ByteBuffer>> events = new Queue<KeyValuePair<int, ByteBuffer>>();
    private volatile string lost;

    void Awake() {
        AppFacade.Instance.RegisterCommand(NotiConst.DISPATCH_MESSAGE, typeof(SocketCommand));
    }

    void Start() {
        if (string.IsNullOrEmpty(AppConst.SocketAddress) || AppConst.SocketPort == 0) return;
        client = new TcpClient();
        string host = AppConst.SocketAddress;
        int port = AppConst.SocketPort;
        new Thread(() => Receive(host, port)) { IsBackground = true }.Start();
    }

    private void Receive(string host, int port) {
        try {
            client.Connect(host, port);
            NetworkStream stream = client.GetStream();
            byte[] head = new byte[8];
            while (true) {
                stream.ReadExactly(head);
                byte[] body = new byte[BinaryPrimitives.ReadInt32BigEndian(head)];
                stream.ReadExactly(body);
                lock (events) events.Enqueue(new KeyValuePair<int, ByteBuffer>(BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(4)), new ByteBuffer(body)));
            }
        } catch (Exception e) {
            lost = "Socket " + host + ":" + port + ": " + e.Message;
        }
    }

    void Update() {
        while (true) {
            KeyValuePair<int, ByteBuffer> message;
            lock (events) {
                if (events.Count == 0) break;
                message = events.Dequeue();
            }
            AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, message);
        }
        if (lost != null) {
            Debug.LogError(lost);
            lost = null;
        }
    }

    void OnDestroy() {
        if (client != null) client.Close();
    }
}
