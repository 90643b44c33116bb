/*
 * Checks the SDK bridges from both ends. Lua drives SDKManager and its answers come back as logged
 * Game.* calls, callbacks sent before initialization log an error, and IphoneSDK's native side
 * prints each call it gets. Logged gathers every Unity log message raised while an action runs.
 * Printed points the process's standard output descriptor at a temporary file around an action and
 * reads the lines back. The first test also reads the saved screenshot's PNG header to check its
 * size.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using LuaFramework;
using UnityEngine;
using Xunit;

public class SdkTests
{
    /// <summary>
    /// Values are read at set points, GameName before the rename and userAccount right after login,
    /// so the returned values show each step's state; the last write checks that Lua can set
    /// userAccount.
    /// </summary>
    const string Script = @"
SdkTest = {}
function SdkTest.Run(sdk)
	local name = sdk.GameName
	sdk.GameName = 'renamed'
	sdk:LoginClick('None')
	local account = sdk.userAccount
	sdk:ReCharge('{""item"":7}')
	sdk:ShareLink('http://127.0.0.1/share', 'quote')
	sdk:SwitchAccount()
	sdk:SubmitInfoForPlatform('role-7')
	sdk:OnShareScreenShot()
	sdk.userAccount = 'written'
	return sdk:GetIPV6ForPlatform('127.0.0.1', '8080'), name, sdk.GameName, account, sdk:GetMode()
end";

    static List<(string text, LogType type)> Logged(Action act)
    {
        List<(string, LogType)> log = new List<(string, LogType)>();
        Application.LogCallback onLog = (text, stack, type) => log.Add((text, type));
        Application.logMessageReceived += onLog;
        // The handler comes off even if act throws, so no listener outlives the capture.
        try { act(); }
        finally { Application.logMessageReceived -= onLog; }
        return log;
    }

    [Fact]
    public void LuaDrivesTheAndroidActivityAndItsAnswersReachGame()
    {
        LuaManager lua = TestProgram.Start();
        SDKManager sdk = GameObject.Find(ManagerName.Game).GetComponent<SDKManager>();
        string path = Path.Combine(Path.GetTempPath(), "sdk-" + Guid.NewGuid().ToString("N") + ".lua");
        File.WriteAllText(path, Script);
        object[] got = null;
        var log = Logged(() =>
        {
            lua.DoFile(path);
            got = lua.CallFunction("SdkTest.Run", sdk);
            TestProgram.Frames(2);
        });
        File.Delete(path);
        // GameName is put back after the rename so later tests see the value read here.
        sdk.GameName = "miniman";
        Assert.Equal(new object[] { "::ffff:127.0.0.1", "miniman", "renamed", "account-None", AppConst.AppMode }, got);
        Assert.Equal("written", sdk.userAccount);
        Assert.Contains("activity SubmitInfo(role-7)", log.Select(l => l.text));
        // Billing answers unpaid until the store pays.
        Assert.Equal(new[] { "Game.SDKLogin\taccount-None", "Game.ShareSuccBack\thttp://127.0.0.1/share", "Game.SDKSwichAccount\tsuccess" },
            log.Select(l => l.text).Where(t => t.StartsWith("Game.")));
        // PayPending runs under its own capture, and its line carries the JSON given to ReCharge
        // unchanged.
        Assert.Contains(Logged(AndroidBilling.PayPending), l => l.text == "Game.BuySuccess\t{\"item\":7}");

        byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "screenpirture.png"));
        // A PNG starts with an 8-byte signature, then the IHDR length and type, so width is at
        // byte 16 and height at 20, both big-endian.
        Assert.Equal(Screen.width, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
        Assert.Equal(Screen.height, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
    }

    [Fact]
    public void CallbacksBeforeTheGameIsInitializedLogAnErrorAndReachNoLua()
    {
        TestProgram.Start();
        GameObject gm = GameObject.Find(ManagerName.Game);
        // With the flag cleared every callback takes the not-initialized path; finally sets it
        // back for later tests.
        GameManager.initialize = false;
        try
        {
            foreach (string callback in new[] { "SDKLoginCallBack", "BuySuccess", "SetSDKPlatform", "SetSDKArgument",
                "SetDeviceInfo", "SetGameName", "SetSDKExtend", "SDKShareCallBack", "SwitchCallBack" })
            {
                var log = Logged(() => gm.SendMessage(callback, "early"));
                Assert.Contains(log, l => l.type == LogType.Error && l.text.Contains("not initialize"));
                Assert.DoesNotContain(log, l => l.text.StartsWith("Game."));
            }
        }
        finally { GameManager.initialize = true; }
        // A callback still stored its argument in userAccount despite the error; GameName is reset
        // for later tests.
        Assert.Equal("early", gm.GetComponent<SDKManager>().userAccount);
        gm.GetComponent<SDKManager>().GameName = "miniman";
    }

    [DllImport("libc.so.6")] static extern int dup(int fd);
    [DllImport("libc.so.6")] static extern int dup2(int fd, int to);
    [DllImport("libc.so.6")] static extern int close(int fd);

    // What the native side prints to the standard output while act runs.
    static string[] Printed(Action act)
    {
        string path = Path.GetTempFileName();
        // dup keeps a copy of descriptor 1 to restore; dup2 then aims descriptor 1 at the file,
        // catching native writes that bypass Console.
        int saved = dup(1);
        using (FileStream file = File.OpenWrite(path))
        {
            dup2((int)file.SafeFileHandle.DangerousGetHandle(), 1);
            // Output is restored and the copy closed before the file is closed and read, even if
            // act throws.
            try { act(); }
            finally { dup2(saved, 1); close(saved); }
        }
        string[] lines = File.ReadAllLines(path);
        File.Delete(path);
        return lines;
    }

    class Handler : MonoBehaviour { }

    [Fact]
    public void IphoneSdkReachesItsNativeSide()
    {
        IphoneSDK ios = new IphoneSDK();
        Assert.Equal(new[] { "LoginInit()", "LoginChoose(wx)", "AppZhF(pay-7)", "SubmitRoleData(role-7)", "SharePicLink(http://127.0.0.1/s, quote)" },
            Printed(() => { ios.Login("None"); ios.Login("wx"); ios.Pay("pay-7"); ios.SubmitInfo("role-7"); ios.Share("http://127.0.0.1/s", "quote"); }));
        Assert.Equal("::ffff:127.0.0.1", ios.GetByIPv6("127.0.0.1", "80"));
        Process uname = Process.Start(new ProcessStartInfo("uname", "-m") { RedirectStandardOutput = true });
        // The phone mode must match the machine name that uname -m prints.
        Assert.Equal(uname.StandardOutput.ReadToEnd().Trim(), ios.GetPhoneMode());

        Assert.Empty(Printed(() =>
        {
            ios.Logout();
            ios.SwitchAccountPlatform();
            Assert.Equal(0, ios.SendNotification(TimeSpan.FromSeconds(1), "title", "message", default(Color32)));
            Assert.Equal(0, ios.SendRepeatingNotification(2, 1000, 60000, "title", "message", default(Color32)));
            ios.ClearNotifications();
            ios.CreateChannel("id", "name", "description", default(Color32));
        }));

        GameObject owner = new GameObject("NoticeOwner");
        NoticeAction handled = new NoticeAction("open", "Open", owner.AddComponent<Handler>());
        NoticeAction bare = new NoticeAction("open", "Open", null);
        // The owner is destroyed before the fields are read, so its name must have been taken when
        // the NoticeAction was built; a null handler leaves both null.
        UnityEngine.Object.DestroyImmediate(owner);
        Assert.Equal(("NoticeOwner", "OnAction"), (handled.GameObject, handled.HandlerMethod));
        Assert.Equal((null, null), (bare.GameObject, bare.HandlerMethod));
    }
}
