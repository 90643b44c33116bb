// Stands in for Unity's AndroidJavaClass/AndroidJavaObject and the game's Java activity behind them.
// The activity answers by UnitySendMessage to "GameManager"; orders stay unpaid until AndroidBilling.PayPending().
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject() { }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)GetStaticField(fieldName);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, args);
        }

        internal virtual object GetStaticField(string fieldName)
        {
            // A missing field throws InvalidOperationException in this stub, where Unity throws
            // AndroidJavaException.
            throw new InvalidOperationException("java.lang.NoSuchFieldError: " + fieldName);
        }

        internal virtual object Invoke(string methodName, object[] args)
        {
            // A missing method also throws InvalidOperationException here, not Unity's
            // AndroidJavaException.
            throw new InvalidOperationException("java.lang.NoSuchMethodError: " + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        internal override object GetStaticField(string fieldName)
        {
            // Only UnityPlayer.currentActivity resolves in this stub; any other class or static
            // field throws, while Unity reads real Java statics.
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return AndroidActivity.Current;
            return base.GetStaticField(fieldName);
        }
    }

    // It logs each call it receives.
    sealed class AndroidActivity : AndroidJavaObject
    {
        internal static readonly AndroidActivity Current = new AndroidActivity();
        internal readonly List<string> unpaid = new List<string>();

        internal override object Invoke(string methodName, object[] args)
        {
            Debug.Log("activity " + methodName + "(" + string.Join(", ", args) + ")");
            switch (methodName)
            {
                case "Login": UnitySendMessage("SDKLoginCallBack", "account-" + args[0]); return null;
                case "SubmitInfo": return null;
                case "Pay": unpaid.Add((string)args[0]); return null;
                case "GetIPv6": return IPv6Of((string)args[0]);
                case "Share": UnitySendMessage("SDKShareCallBack", (string)args[0]); return null;
                case "SwitchAccount": UnitySendMessage("SwitchCallBack", "success"); return null;
            }
            return base.Invoke(methodName, args);
        }

        static string IPv6Of(string host)
        {
            IPAddress[] addresses = Dns.GetHostAddresses(host);
            IPAddress address = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetworkV6) ?? addresses[0];
            return address.MapToIPv6().ToString();
        }

        /// <summary>
        /// The message reaches GameManager at once, inside the Java call, while Unity's
        /// UnitySendMessage delivers it later on the main thread.
        /// </summary>
        internal static void UnitySendMessage(string method, string message)
        {
            GameObject target = GameObject.Find("GameManager");
            if (target == null)
                Debug.LogWarning("SendMessage: object GameManager not found!");
            else
                target.SendMessage(method, message);
        }
    }

    public static class AndroidBilling
    {
        // Each unpaid order answers BuySuccess with its pay code.
        public static void PayPending()
        {
            List<string> orders = new List<string>(AndroidActivity.Current.unpaid);
            AndroidActivity.Current.unpaid.Clear();
            foreach (string order in orders)
                AndroidActivity.UnitySendMessage("BuySuccess", order);
        }
    }
}
