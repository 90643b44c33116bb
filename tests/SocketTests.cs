using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LuaFramework;
using UnityEngine;
using Xunit;

public class SocketTests
{
    // Adds a GameNetManager pointed at the port, runs frames until `done` holds on the log (10 s at most).
    static List<string> RunConnected(int port, Func<List<string>, bool> done, Action connected = null)
    {
        TestProgram.Start();
        List<string> log = new List<string>();
        Application.LogCallback onLog = (text, stack, type) => log.Add(type + " " + text);
        Application.logMessageReceived += onLog;
        string address = AppConst.SocketAddress;
        int oldPort = AppConst.SocketPort;
        AppConst.SocketAddress = "127.0.0.1";
        AppConst.SocketPort = port;
        GameObject go = new GameObject("net");
        try
        {
            go.AddComponent<GameNetManager>();
            TestProgram.Frames(1);
            connected?.Invoke();
            Stopwatch watch = Stopwatch.StartNew();
            // The 10-second cap ends the wait if done never holds; the 10 ms sleep gives network
            // I/O time between frames.
            while (!done(log) && watch.ElapsedMilliseconds < 10000)
            {
                TestProgram.Frames(1);
                System.Threading.Thread.Sleep(10);
            }
            return log;
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(go);
            AppConst.SocketAddress = address;
            AppConst.SocketPort = oldPort;
            Application.logMessageReceived -= onLog;
        }
    }

    static string Line(Process server)
    {
        Task<string> line = server.StandardOutput.ReadLineAsync();
        // Two minutes allows for dotnet run building the server first; a timeout fails the test
        // rather than hanging.
        Assert.True(line.Wait(120000), "the server said nothing");
        return line.Result;
    }

    [Fact]
    public void ServerMessagesReachNetworkOnSocketInOrder()
    {
        string project = Path.Combine(TestProgram.Src, "..", "stubs", "SocketServer");
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "run --project \"" + project + "\" -- 0")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
        };
        using Process server = Process.Start(start);
        try
        {
            string line;
            while (!(line = Line(server)).StartsWith("listening on 127.0.0.1:")) { }
            int port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
            List<string> log = RunConnected(port, l => l.Count(t => t.Contains("Network.OnSocket")) >= 3, () =>
            {
                Assert.Equal("client connected", Line(server));
                server.StandardInput.WriteLine("101 hello");
                server.StandardInput.WriteLine("7 two words");
                // Each line is an id and text; the log must show them as Network.OnSocket, id and
                // text, tab-separated in send order, including an id above 65535 and a non-ASCII
                // letter.
                server.StandardInput.WriteLine("65536 último");
                server.StandardInput.Flush();
            });
            Assert.Equal(new[] { "Log Network.OnSocket\t101\thello", "Log Network.OnSocket\t7\ttwo words", "Log Network.OnSocket\t65536\túltimo" },
                log.Where(t => t.Contains("Network.OnSocket")));
            Assert.DoesNotContain(log, t => t.StartsWith("Error"));

            log.Clear();
            Application.LogCallback onLog = (text, stack, type) => log.Add(text);
            Application.logMessageReceived += onLog;
            // A further dispatch must log nothing, so none of the three messages is delivered
            // twice.
            AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, null);
            Application.logMessageReceived -= onLog;
            Assert.Empty(log);
        }
        finally
        {
            server.StandardInput.Close();
            if (!server.WaitForExit(10000)) server.Kill(true);
        }
    }

    [Fact]
    public void RefusedConnectionIsLoggedAndFramesGoOn()
    {
        // Port 0 gets a free port from the system; stopping the listener leaves nothing there, so
        // the connection is refused.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        int frame = Time.frameCount;
        List<string> log = RunConnected(port, l => l.Any(t => t.StartsWith("Error")));
        Assert.Contains(log, t => t.StartsWith("Error Socket 127.0.0.1:" + port + ": ") && t.Contains("refused"));
        TestProgram.Frames(3);
        // frame + 4 counts RunConnected's first frame and these three, showing frames kept running
        // after the error.
        Assert.True(Time.frameCount >= frame + 4);
    }
}
