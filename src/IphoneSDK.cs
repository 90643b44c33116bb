/*
 * Declares the native iOS entry points linked into the app binary and wraps them in PlatFormSDK
 * methods, so game code can ask for login, payment, role data, sharing, the IPv6 lookup and the
 * device mode without calling the native layer itself. Login chooses between the native init call
 * and a keyed login call. The other wrappers pass their strings straight through and return the
 * native result. Logout, account switching and every notification or channel member do nothing
 * here, and each SendNotification or SendRepeatingNotification overload returns 0. NoticeAction
 * keeps a button's identifier and title, plus the name of a handler's GameObject and the fixed
 * method name OnAction.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

public class IphoneSDK : PlatFormSDK {

    /// <summary>
    /// "__Internal" binds each extern below to a symbol compiled into the player itself, so every
    /// one of these functions must exist in the native code built with the iOS app.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void LoginInit();//登录初始化  

    [DllImport("__Internal")]
    public static extern void LoginChoose(string loginKey);

    [DllImport("__Internal")]
    public static extern void AppZhF(string payInfo);//充值接口  

    [DllImport("__Internal")]
    public static extern void SharePicLink(string _link, string _quote); //分享接口

    [ DllImport("__Internal")]
    public static extern void SubmitRoleData(string roleInfo);//提交角色数据 

    [DllImport("__Internal")]
    public static extern void iosHandlerTemp();

    [DllImport("__Internal")]
    public static extern void SetSDKplatform();//设置Platform

    [DllImport("__Internal")]
    public static extern void SetSDKargument();//设置Argument

    [DllImport("__Internal")]
    public static extern void SetDeviceinfo();//设置设备信息 Z 经纬度 时间等

    [DllImport("__Internal")]
    public static extern void TempLogOut();//切换账号
    [DllImport("__Internal")]
    public static extern string GetIPv6(string mHost, string mPort);

    [DllImport("__Internal")]
    public static extern string ShowNewVersionInAppStore(string url);//更新版本Url

    [DllImport("__Internal")]
    public static extern int GetNetworkType();//得到网络类型
    
    [DllImport("__Internal")]
    public static extern Int64 GetAvailableRom();//得到剩余内存/B

    [DllImport("__Internal")]
    public static extern string GetiOSMode();//得到super型号 iOS也走此协议

    public IphoneSDK() {

    }
    public void Login(string loginKey) {
        // The exact string "None" starts the native initial login flow. Any other value, including
        // null or an empty string, is handed to LoginChoose as the chosen login key.
        if (loginKey == "None")
        {
            LoginInit();
        }
        else {
            LoginChoose(loginKey);
        }
    }

    public void Logout() { 
    }


    public void Pay(string payCode) {
        //充值
        AppZhF(payCode);
    }


    public void SubmitInfo(string infoCode) {
        //角色信息
        SubmitRoleData(infoCode);
    }

    public string GetByIPv6(string mHost, string mPort) {
        return GetIPv6(mHost,mPort);
    }


    public void Share(string link, string quote) {
        SharePicLink(link,quote);
    }
    public string GetPhoneMode()
    {
        return IphoneSDK.GetiOSMode();//得到版本类型 super型号
    }
    public void SwitchAccountPlatform()
    {

    }

		/// <summary>
		/// Notification scheduling is inert on this class: all six send overloads ignore their
		/// arguments, schedule nothing and return 0. The cancel, clear and channel methods below
		/// have empty bodies.
		/// </summary>
		public int SendNotification(TimeSpan delay, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default", params NoticeAction[] actions)
		{
			return 0;
		}

		public int SendNotification(int id, TimeSpan delay, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default", params NoticeAction[] actions)
		{
			return 0;
		}

		public int SendNotification(int id, long delayMs,  string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default", params NoticeAction[] actions)
		{
			return 0;
		}

		public int SendRepeatingNotification(TimeSpan delay, TimeSpan timeout, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default", params NoticeAction[] actions)
		{
			return 0;
		}

		public int SendRepeatingNotification(int id, TimeSpan delay, TimeSpan timeout, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default", params NoticeAction[] actions)
		{
			return 0;
		}

		public int SendRepeatingNotification(int id, long delayMs, long timeoutMs, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default", params NoticeAction[] actions)
		{
			return 0;
		}

		public void CancelNotification(int id)
		{

		}

		public void ClearNotifications()
	   {
	   }

	   public void CreateChannel(string identifier,
		                         string name,
		                         string description,
		                         Color32 lightColor,
		                         bool enableLights = true,
		                         string soundName = null,
		                         Importance importance = Importance.Default,
		                         bool vibrate = true,
		                         long[] vibrationPattern = null)
		{
			
		}
}

/// <summary>
/// Describes one action button for a notification. Its fields are public and set by the
/// constructor, except Foreground, which keeps its default of true.
/// </summary>
public class NoticeAction
{
	public string Identifier;
	public string Title;
	public string Icon;
	public string GameObject;
	public string HandlerMethod;
	public bool Foreground = true;

	public NoticeAction( string identifier,  string title, MonoBehaviour handler)
	{
		Identifier = identifier;
		Title = title;

		// With a null handler, GameObject and HandlerMethod stay null. Otherwise only the name of
		// the handler's GameObject is stored, not the component itself, and the method name is
		// always OnAction whatever the handler type.
		if (handler != null)
		{
			GameObject = handler.gameObject.name;
			HandlerMethod = "OnAction";
		}
	}
}
