/*
 * Receives native SDK results as one JSON string, reads its callbackType and data fields, and
 * routes the data to the matching SdkLoginManager handler.
 */
using LitJson;
using UnityEngine;

namespace SdkCenter
{

    /// <summary>
    /// These are the four callbackType values that the router accepts. They are the same names as
    /// the Java request methods login, logout, pay and switchPassport.
    /// </summary>
    internal class CallbackType
    {
        public const string CALLBACK_TYPE_LOGIN = "login";
        public const string CALLBACK_TYPE_LOGOUT = "logout";
        public const string CALLBACK_TYPE_PAY = "pay";
        public const string CALLBACK_TYPE_SWITCHPASSPORT = "switchPassport";
    }

    //登录，登出，支付的回调
    public class SdkCallbackMessage : MonoBehaviour
    {
        /// <summary>
        /// Takes a single string argument, which is the form in which Unity's SendMessage delivers
        /// data to a component method.
        /// </summary>
        public void onCallbackMessage(string jsonStr)
        {
            JsonData js = JsonMapper.ToObject(jsonStr);

            string callback_type = (string)js["callbackType"];

            // The data field is forwarded as its ToString text. SdkLoginUc later parses the login
            // data as JSON, so it must be valid JSON text.
            string data = js["data"].ToString();

            Debug.Log("SdkCallbackMessage onCallbackMessage callbackType = " + callback_type);

            // Any other callbackType is logged above and otherwise ignored.
            switch (callback_type)
            {
                case CallbackType.CALLBACK_TYPE_LOGIN:
                    SdkLoginManager.getInstance().OnLogin(data);
                    break;

                case CallbackType.CALLBACK_TYPE_LOGOUT:
                    SdkLoginManager.getInstance().OnLogout(data);
                    break;

                case CallbackType.CALLBACK_TYPE_PAY:
                    SdkLoginManager.getInstance().OnPay(data);
                    break;

                case CallbackType.CALLBACK_TYPE_SWITCHPASSPORT:
                    SdkLoginManager.getInstance().OnSwitchPassport(data);
                    break;
            }
        }
    }
}
