using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LuaFramework;
using UnityEngine;
using Xunit;

public class DownloadTests
{
    // Calls back into the list, with the frame of the call.
    static List<(string content, bool ok, string url, int frame)> Load(string url, string file)
    {
        var got = new List<(string, bool, string, int)>();
        new DownLoadFileHttps(url, file, (c, ok, u) => got.Add((c, ok, u, Time.frameCount))).loadFromServer();
        return got;
    }

    static void FramesUntil(Func<bool> done)
    {
        // Steps at most 150 frames, each after a 20 ms sleep that lets the background download
        // finish, so the wait is about 3 seconds at most; it never fails on its own.
        for (int i = 0; i < 150 && !done(); i++) { Thread.Sleep(20); TestProgram.Frames(1); }
    }

    [Fact]
    public void DownloadsInFlightTogetherEachGetTheirOwnAnswerOrTimeOutAfter180Frames()
    {
        TestProgram.Start();
        // A listener that never accepts: the connection opens, no answer ever comes.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        // Binding to port 0 and stopping at once gives a free loopback port for the HttpListener
        // prefix.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string ok = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        string never = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
        free.Stop();
        var server = new HttpListener();
        server.Prefixes.Add(ok);
        server.Start();
        try
        {
            new Thread(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = server.GetContext(); } catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        string path = ctx.Request.Url.AbsolutePath;
                        // Each request runs on the thread pool, so the 1 s sleep for slow.txt does
                        // not hold back the others; none.txt gets 404 with the same body.
                        if (path == "/slow.txt") Thread.Sleep(1000);
                        ctx.Response.StatusCode = path == "/none.txt" ? 404 : 200;
                        ctx.Response.OutputStream.Write(Encoding.UTF8.GetBytes("v=1"));
                        ctx.Response.Close();
                    });
                }
            }) { IsBackground = true }.Start();

            int start = Time.frameCount;
            var first = Load(never, "a.txt");
            var fast = Load(ok, "Version.txt");
            var slow = Load(ok, "slow.txt");
            var missing = Load(ok, "none.txt");
            FramesUntil(() => slow.Count > 0);
            Assert.Equal(("v=1", true, ok), (fast[0].content, fast[0].ok, fast[0].url));
            Assert.Equal(("v=1", true, ok), (slow[0].content, slow[0].ok, slow[0].url));
            // A 404 answer reaches the callback as empty content and false, although its body was
            // v=1.
            Assert.Equal(("", false, ok), (missing[0].content, missing[0].ok, missing[0].url));

            // A download still in flight when another times out goes on.
            TestProgram.Frames(start + 179 - Time.frameCount);
            // The frame is now start+179, so this download is still running in frame start+180,
            // when the silent one reaches its limit.
            var late = Load(ok, "slow.txt");
            TestProgram.Frames(1);
            FramesUntil(() => late.Count > 0);
            Assert.Equal(("v=1", true, ok), (late[0].content, late[0].ok, late[0].url));
            // Assert.Single shows the silent download is called back exactly once, in frame
            // start+180, with empty content and false.
            Assert.Equal(("", false, never, start + 180), Assert.Single(first));
            // Each of the other three was called back exactly once, so a finished or failed
            // download calls back no more.
            Assert.Equal(3, fast.Count + slow.Count + missing.Count);
        }
        finally
        {
            server.Close();
            silent.Stop();
        }
    }

    [Fact]
    public void LocalFilesAreReadThroughFileUrlsAndLogged()
    {
        TestProgram.Start();
        string path = Path.Combine(TestProgram.Persistent, "inlay.txt");
        File.WriteAllText(path, "{\"Version\":\"1.0.0\"}");
        var logs = new List<string>();
        Application.LogCallback onLog = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += onLog;
        try
        {
            Assert.Equal("{\"Version\":\"1.0.0\"}", GetLocalUtil.getInlayData("file://" + path));
            // A missing file gives an empty string rather than null or an exception.
            Assert.Equal("", GetLocalUtil.getInlayData("file://" + path + ".missing"));
            GetLocalUtil.readLocalVersionFile("file://" + path);
            // Only readLocalVersionFile logs, once, with the prefix and the file text; the two
            // getInlayData calls add no log line.
            Assert.Equal(new[] { "p_inlay_data===>{\"Version\":\"1.0.0\"}" }, logs);
        }
        finally
        {
            Application.logMessageReceived -= onLog;
            File.Delete(path);
        }
    }

    [Fact]
    public void VersionParsesThreeCodesAndWriteReplacesTheFile()
    {
        TestProgram.Start();
        var data = new VersionData { Version = "1.2.3" };
        Assert.True(data.ParseVersion());
        data.Version = "1.2";
        // A version with two parts fails and leaves the codes from the earlier 1.2.3 parse
        // untouched.
        Assert.False(data.ParseVersion());
        Assert.Equal((1, 2, 3), (data.VersionCode, data.PlatformCode, data.BoundleCode));

        string file = Util.DataPath + "Version.txt";
        // The file starts with an extra field; the exact match below shows WriteVersion replaces
        // the whole file and rebuilds Version from the codes, 4.2.3 once VersionCode is 4.
        Utility.WriteFile(file, "{\"Version\":\"0.0.1\",\"old\":true}");
        data.VersionCode = 4;
        data.WriteVersion();
        Assert.Equal("{\"AppName\":\"huoshu\",\"Version\":\"4.2.3\",\"UpdateTag\":0,\"IgnoreTag\":0,\"IgnoreList\":[],"
            + "\"VersionCode\":4,\"PlatformCode\":2,\"BoundleCode\":3,\"CheckVersionKey\":0}", File.ReadAllText(file));
        File.Delete(file);
    }
}
