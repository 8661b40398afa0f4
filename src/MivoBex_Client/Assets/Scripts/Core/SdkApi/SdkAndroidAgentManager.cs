/*
 * Forwards game requests to a static Java class on Android. Each public method turns its string
 * map into JSON object text and calls the Java static method of the same name through callSdkApi.
 * Results do not come back through these calls; they arrive later as messages on the
 * SdkCallbackMessage component that Global creates. One lazily created instance serves all
 * callers, and the class keeps no other state.
 */
using Nireus;
using LitJson;
using UnityEngine;
using System.Collections.Generic;

namespace SdkCenter
{
    public class SdkAndroidAgentManager
    {
        /// <summary>
        /// Fully qualified Java class name, resolved again on every call, so the Java class must
        /// exist under exactly this name in the Android build.
        /// </summary>
        private const string SDK_JAVA_CLASS = "com.nortefen.dddmj.sdk.SdkManager";
        private static SdkAndroidAgentManager _instance;

        /// <summary>
        /// Creates the single instance on first call, without any locking.
        /// </summary>
        public static SdkAndroidAgentManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new SdkAndroidAgentManager();
            }

            return _instance;
        }
        private SdkAndroidAgentManager()
        {

        }
        //-------------------------------------------------------------------------
        public void login(Dictionary<string, string> map)  //登录
        {
            // A null map is treated as no arguments, so the Java side still receives an empty JSON
            // object, {}, rather than null.
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            // Example: a map with key a and value 1 becomes the text {"a":"1"}, which is passed as
            // the only string argument.
            string param = JsonMapper.ToJson(map);

            // The method name passed here must match a Java static method name exactly, since
            // CallStatic finds the method by name.
            callSdkApi("login", param);
        }
        //-------------------------------------------------------------------------
        public void logout(Dictionary<string, string> map)  //登出
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string param = JsonMapper.ToJson(map);

            callSdkApi("logout", param);
        }
        //-------------------------------------------------------------------------
        public void pay(Dictionary<string, string> map)  //支付
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string param = JsonMapper.ToJson(map);

            // SdkPaymentManager.pay calls this after adding EXTEND_DATA, ORDER_ID and
            // PAY_CALLBACK_URL to the caller's map.
            callSdkApi("pay", param);
        }
        //-------------------------------------------------------------------------
        public void switchPassport(Dictionary<string, string> map)  //切换账号
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string param = JsonMapper.ToJson(map);

            callSdkApi("switchPassport", param);
        }
        //-------------------------------------------------------------------------
        public void enterUserCenter(Dictionary<string, string> map)  //进入用户中心
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string param = JsonMapper.ToJson(map);

            callSdkApi("enterUserCenter", param);
        }
        //-------------------------------------------------------------------------
        public void sendExtData(Dictionary<string, string> map)  //发送数据
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string param = JsonMapper.ToJson(map);

            callSdkApi("sendExtData", param);
        }
        //-------------------------------------------------------------------------
        public void exitSdk(Dictionary<string, string> map)  //通知sdk退出
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string param = JsonMapper.ToJson(map);

            callSdkApi("exitSdk", param);
        }
        //-------------------------------------------------------------------------
        public void showExit(Dictionary<string, string> map)  //sdk退出弹框
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string param = JsonMapper.ToJson(map);

            callSdkApi("showExit", param);
        }
        //=========================================================================
        private void callSdkApi(string method, string param)
        {
            // Only the method name is logged, not the parameters.
            Debug.Log("SdkAndroidAgentManager method = " + method);

            // The using block disposes the Java class reference right after the single call.
            // CallStatic passes param as one Java String argument and discards any return value.
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                jc.CallStatic(method, param);
            }
        }

    }
}
