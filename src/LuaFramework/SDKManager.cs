/*
 * Sits between game code and a platform SDK: request methods such as LoginClick, ReCharge,
 * SubmitInfoForPlatform, ShareLink and SwitchAccount forward to the PlatFormSDK instance created
 * in OnEnable, which must therefore have run first. The private one-string handlers in the
 * callback region are the receiving side. Each stores its message in a field where one exists and,
 * only when GameManager.initialize is true, forwards it through Util.CallMethod to a named method
 * on the object called Game; otherwise it logs an error and skips the forward. OnShareScreenShot
 * does not touch the SDK and only saves a PNG of the current screen to persistent storage.
 */
using System.IO;
using System.Collections;
using UnityEngine;

namespace LuaFramework
{
    public class SDKManager : Manager {
		/// <summary>
		/// Target object and method names handed to Util.CallMethod. Renaming a receiving method on
		/// the Game side requires changing the matching string here.
		/// </summary>
		private const string SDK_CB_OBJ_NAME = "Game";
		private const string SDK_CB_METHOD_LOGIN = "SDKLogin";
		private const string SDK_CB_METHOD_PURCHASE = "BuySuccess";
		private const string SDK_CB_METHOD_PLATFORM = "SetSDKPlatform";
		private const string SDK_CB_METHOD_ARGUMENT = "SetSDKArgument";
		private const string SDK_CB_METHOD_DEVINFO = "SetDeviceInfo";
		private const string SDK_CB_METHOD_GAMENAME = "SetGameName";
		private const string SDK_CB_METHOD_EXTEND = "SetSDKExtend";
		private const string SDK_CB_METHOD_SHARE = "ShareSuccBack";
		/// <summary>
		/// Starts as "miniman" and is overwritten by SetGameName with whatever message arrives,
		/// whether or not the game is initialized.
		/// </summary>
		public string GameName = "miniman";
		/// <summary>
		/// These four hold the latest platform, argument, device-info and extend messages. Each is
		/// written before the initialization check, so the value is kept even when the forward is
		/// skipped.
		/// </summary>
		private string sdk_platform = string.Empty;
		private string sdk_argument = string.Empty;
		private string device_Info = string.Empty;
		private string sdk_extend = string.Empty;
		/// <summary>
		/// Set to the raw login callback message, again regardless of whether the forward to Game
		/// happened.
		/// </summary>
		public string userAccount;
		private PlatFormSDK _sdk;

		public SDKManager () 
		{
		}
        void OnEnable () { 
			Debug.Log("SDKManager OnEnable()");
			// _sdk is an AndroidSDK regardless of the build platform, and each enable replaces the
			// previous instance with a fresh one.
			_sdk = new AndroidSDK();
        }
        void OnDisable () {
			Debug.Log("SDKManager OnDisable()");
        }
        /**
         *平台类型
         */ 
		public string GetMode()
		{
		    // A null AppConst.AppMode is reported as an empty string, so callers never receive
		    // null.
		    if (AppConst.AppMode != null) {
				Debug.Log("SDKManager GetMode=AppMode==>" + AppConst.AppMode);
				return AppConst.AppMode;
			} else {
				return string.Empty;
			}
		}
        /**
         *登陆接口 
         */
		public void LoginClick(string tempKey) {
			Debug.Log("SDKManager LoginClick==>" + tempKey);	
            _sdk.Login(tempKey);
		}
            
        #region  =======================================发送信息===================================
        /**
         *发送玩家信息接口 
         */ 
        public void SubmitInfoForPlatform(string _roleCode) {
            _sdk.SubmitInfo(_roleCode);
        }

        #endregion

        #region  =======================================充值===================================
        /**
         *充值接口 
         */ 
		public void ReCharge(string _payCode) {
            _sdk.Pay(_payCode);
		}

        #endregion

        #region  =======================================获取IPV6信息===================================
        /**
         *获取IPV6接口 
         */ 
        public string GetIPV6ForPlatform(string _iHost,string _iPort) {
            return _sdk.GetByIPv6(_iHost, _iPort);
        }

        #endregion

        #region  =======================================分享截屏===================================
        /**
         *分享截屏接口 
         */ 
        public void OnShareScreenShot() {
            StartCoroutine(StartScreenShotOnce());
        }
		IEnumerator StartScreenShotOnce() 
		{  
			// Waiting for end of frame lets ReadPixels copy the fully rendered frame; reading
			// earlier in the frame could capture an incomplete image.
			yield return new WaitForEndOfFrame();
			int w = Screen.width;
			int h = Screen.height;
			Texture2D screenShot=new Texture2D(w, h, TextureFormat.RGB24, false);
			screenShot.ReadPixels(new Rect(0,0,w,h),0,0);
			screenShot.Apply();
			byte[] bytes=screenShot.EncodeToPNG();
			// The texture can be destroyed at once because EncodeToPNG has already produced its
			// own byte array. Skipping this would leak one screen-sized texture per capture.
			Destroy(screenShot);
			// The fixed file name means each capture overwrites the previous one. If WriteAllBytes
			// throws, the exception ends the coroutine.
			string filename= Application.persistentDataPath+"/screenpirture.png";
			System.IO.File.WriteAllBytes(filename,bytes);
			Debug.Log(string.Format("screenShot==>{0}", filename));
			yield return new WaitForEndOfFrame();
		}

        #endregion

        #region  =======================================分享链接===================================
        /**
         *分享接口 
         */ 
        public void ShareLink(string link, string quote) {
			_sdk.Share(link, quote);
        }
        #endregion

        #region  =======================================轮查账号===================================
        /**
         *切换账号接口 
         */ 
        public void SwitchAccount(){
            Debug.Log("SwitchAccount...");
			_sdk.SwitchAccountPlatform();
        }
        #endregion

        #region =====================调试接口================================================
        private void UnityLogMsg(string message)
        {
            Debug.Log("UnityLogMsg : " + message);
        }
        #endregion


		// 内部接口
		#region =====================SDK回调接口=================================
		private void SDKInitCallBack(string message)
		{

		}


		/// <summary>
		/// Stores the account first, then forwards it. A login arriving before GameManager is
		/// initialized is kept in userAccount but never reaches Game by this path.
		/// </summary>
		private void SDKLoginCallBack(string message)
		{	int a = 0;
		    userAccount = message;
		    if (GameManager.initialize )
		    {
		        Util.CallMethod(SDK_CB_OBJ_NAME,SDK_CB_METHOD_LOGIN,new object[]{message});
		    }
		    else
		    {
		        Debug.LogError("error,receive a login message that GameManager is not initialize");
		    }
 
			Debug.Log("SDK登录回调 : " + message+"__"+a);

		}

		private void BuySuccess(string message)
		{
            if (GameManager.initialize )
            {
                Util.CallMethod(SDK_CB_OBJ_NAME,SDK_CB_METHOD_PURCHASE,new object[]{message});
            }
            else
            {
                Debug.LogError("error,receive a buy message that GameManager is not initialize");
            }
		    Debug.Log("GameManager.BuySuccess" + message);
		}

		/// <summary>
		/// Follows the same store-then-forward pattern as the handlers below: the field assignment
		/// happens whether or not the forward runs.
		/// </summary>
		private void SetSDKPlatform(string message)
		{
		    sdk_platform = message;
            if (GameManager.initialize )
            {
                Util.CallMethod(SDK_CB_OBJ_NAME,SDK_CB_METHOD_PLATFORM,new object[]{message});
            }
            else
            {
                Debug.LogError("error,receive a platform message that GameManager is not initialize");
            }
		    Debug.Log("GameManager.SetSDKExtend" + message);
		}

		private void SetSDKArgument(string message)
		{
		    sdk_argument = message;
            if (GameManager.initialize )
            {
                Util.CallMethod(SDK_CB_OBJ_NAME,SDK_CB_METHOD_ARGUMENT,new object[]{message});
            }
            else
            {
                Debug.LogError("error,receive a platform message that GameManager is not initialize");
            }
			Debug.Log("GameManager.SetSDKArgument : " + message);
		}

		private void SetDeviceInfo(string message)
		{
		    device_Info = message;
            if (GameManager.initialize )
            {
                Util.CallMethod(SDK_CB_OBJ_NAME,SDK_CB_METHOD_DEVINFO,new object[]{message});
            }
            else
            {
                Debug.LogError("error,receive a SetGameName message that GameManager is not initialize");
            }
		}

		/// <summary>
		/// Updates the public GameName before the check, so code reading GameName sees the new
		/// value even when Game is not notified.
		/// </summary>
		private void SetGameName(string message)
		{
		    GameName = message;
            if (GameManager.initialize )
            {
                Util.CallMethod(SDK_CB_OBJ_NAME,SDK_CB_METHOD_GAMENAME,new object[]{message});
            }
            else
            {
                Debug.LogError("error,receive a SetGameName message that GameManager is not initialize");
            }
		}

		private void SetSDKExtend(string message)
		{
		    sdk_extend = message;
            if (GameManager.initialize )
            {
                Util.CallMethod(SDK_CB_OBJ_NAME,SDK_CB_METHOD_EXTEND,new object[]{message});
            }
            else
            {
                Debug.LogError("error,receive a extend message that GameManager is not initialize");
            }
		    Debug.Log("GameManager.SetSDKExtend" + message);
		}

		/// <summary>
		/// Share results have no stored field. The message is either forwarded or, before
		/// initialization, dropped after an error log.
		/// </summary>
		private void SDKShareCallBack(string message)
		{
		    if (GameManager.initialize )
            {
                Util.CallMethod(SDK_CB_OBJ_NAME,SDK_CB_METHOD_SHARE,new object[]{message});
            }
            else
            {
                Debug.LogError("error,receive a extend message that GameManager is not initialize");
            }
		}

		private void SwitchCallBack(string message)
		{		    
			if (GameManager.initialize )
            {
				// Unlike the other handlers, this one writes the Game method name inline instead
				// of taking it from a constant, so it must be kept in step with the Game side by
				// hand.
				Util.CallMethod(SDK_CB_OBJ_NAME,"SDKSwichAccount",new object[]{message});
            }
            else
            {
                Debug.LogError("error,receive a extend message that GameManager is not initialize");
            }
		}
		#endregion =====================SDK回调接口=================================
    }
}
