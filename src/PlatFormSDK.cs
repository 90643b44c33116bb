using UnityEngine;

/// <summary>
/// The platform SDK as SDKManager calls it; AndroidSDK and IphoneSDK implement it.
/// </summary>
public interface PlatFormSDK {
    void Login(string loginKey);
    void SubmitInfo(string infoCode);
    void Pay(string payCode);
    string GetByIPv6(string mHost, string mPort);
    void Share(string link, string quote);
    void SwitchAccountPlatform();
}

/// <summary>
/// A notification channel's importance; CreateChannel takes it.
/// </summary>
public enum Importance {
    Default
}

/// <summary>
/// Android implementation of PlatFormSDK. Each member forwards to the Java activity, which answers
/// through UnitySendMessage to the GameManager object.
/// </summary>
public class AndroidSDK : PlatFormSDK {
    private AndroidJavaObject _activity;

    public AndroidSDK() {
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _activity = player.GetStatic<AndroidJavaObject>("currentActivity");
    }
    public void Login(string loginKey) {
        _activity.Call("Login", loginKey);
    }

    public void SubmitInfo(string infoCode) {
        _activity.Call("SubmitInfo", infoCode);
    }

    public void Pay(string payCode) {
        _activity.Call("Pay", payCode);
    }

    public string GetByIPv6(string mHost, string mPort) {
        return _activity.Call<string>("GetIPv6", mHost, mPort);
    }

    public void Share(string link, string quote) {
        _activity.Call("Share", link, quote);
    }

    public void SwitchAccountPlatform() {
        _activity.Call("SwitchAccount");
    }
}
