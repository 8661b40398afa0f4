/*
 * Turns native SDK results into game-level callbacks. SdkCallbackMessage calls an On method on the
 * SdkLoginManager singleton, which passes the result to the SdkLoginBase strategy built by
 * SdkLoginFactory. That strategy does the channel-specific work and then calls back into the
 * manager's callback methods, which run whatever delegate the game registered with the matching
 * set method. For login, the UC strategy first verifies the session id with the game's web server.
 * It then reports either JSON text holding the pass token, ssid and name, or an empty string on
 * failure.
 */
using LitJson;
using UnityEngine;
using Nireus;

namespace SdkCenter
{
    /// <summary>
    /// This is the default strategy: each On handler only logs. The callback helpers give
    /// subclasses a route back to the delegates the game registered on SdkLoginManager.
    /// </summary>
    public class SdkLoginBase
    {
        public virtual void OnLogin(string str)
        {
            Debug.Log("SdkLoginBase OnLogin");
        }

        public virtual void OnPay(string str)
        {
            Debug.Log("OnPay OnLogin str = " + str);
        }
        public virtual void OnLogout(string str)
        {
            Debug.Log("OnPay OnLogout str = " + str);
        }

        public virtual void OnSwitchPassport(string str)
        {
            Debug.Log("OnPay OnSwitchPassport str = " + str);
        }

        public void callbackLogin(string str)
        {
            SdkLoginManager.getInstance().callbackLogin(str);
        }

        public void callbackPay(string str)
        {
            SdkLoginManager.getInstance().callbackPay(str);
        }

        public void callbackLogout(string str)
        {
            SdkLoginManager.getInstance().callbackLogout(str);
        }

        public void callbackSwitchPassport(string str)
        {
            SdkLoginManager.getInstance().callbackSwitchPassport(str);
        }
    }

    /// <summary>
    /// This is the UC channel strategy. Pay, logout and switch results go straight to the game
    /// delegates, while login goes through server verification first.
    /// </summary>
    class SdkLoginUc : SdkLoginBase
    {
        public override void OnLogin(string str)
        {
            base.OnLogin(str);

            Debug.Log("SdkLoginUc OnLogin");

            // An empty login result skips verification and sends no login callback, so in that
            // case the game delegate is never called.
            if(str != "")
            {
                JsonData js = JsonMapper.ToObject(str);

                // Example: the data {"ssid":"abc"} gives a sid of abc.
                string sid = (string)js["ssid"];

                verifySsid(sid);
            }
        }

        public override void OnPay(string str)
        {
            base.OnPay(str);

            Debug.Log("SdkLoginUc OnPay str = " + str);
            callbackPay(str);
        }

        public override void OnLogout(string str)
        {
            base.OnLogout(str);

            Debug.Log("SdkLoginUc OnLogout str = " + str);
            callbackLogout(str);
        }

        public override void OnSwitchPassport(string str)
        {
            base.OnSwitchPassport(str);

            Debug.Log("SdkLoginUc OnSwitchPassport str = " + str);
            callbackSwitchPassport(str);
        }
        private void verifySsid(string ssid)
        {
            // With pass type UC, set at startup, and an ssid of abc, the URL is the web root
            // followed by channel/UC/verify.php?ssid=abc. The ssid is appended as it is.
            string url = Utils.getWebRoot() + "channel/" + GlobalData.getInstance().getPassType() + "/verify.php?ssid=" + ssid;

            Debug.Log("SdkLoginUc verifySsid");


            // The response is handled in onVerifySsid, not here. That method treats a null
            // response as a failure.
            HttpService.getInstance().get(url, onVerifySsid);
        }
        private void onVerifySsid(string res)
        {
            Debug.Log("SdkLoginUc onVerifySsid received = " + (res != null));

            if (res != null)
            {
                JsonData o = JsonMapper.ToObject(res);

                // ret is read as text and then parsed, so a non-numeric value makes int.Parse
                // throw. Only 0 counts as success.
                string ret_code = o["ret"].ToString();


                if (int.Parse(ret_code) == 0)
                {
                    string token = o["token"].ToString();
                    string sid = o["ssid"].ToString();
                    string passName = o["passName"].ToString();
				    // The three server fields are repacked under the keys passToken, passSsid and
				    // passName, then serialized with JsonMapper for the game's login delegate.
				    Map<string, string> map = new Map<string, string>();
                    map.Add("passToken", token);
                    map.Add("passSsid", sid);
                    map.Add("passName", passName);
                    string json_str = JsonMapper.ToJson(map);

                    Debug.Log("SdkLoginUc onVerifySsid passName = " + passName);

                    callbackLogin(json_str);
                    return;
                }
            }

            // A null response or any nonzero ret reports an empty string, which is how listeners
            // tell a failed login from a successful one.
            callbackLogin("");
        }
    }

    /// <summary>
    /// This strategy's handlers only write a log line and never call a game delegate.
    /// </summary>
    class SdkLoginCommon : SdkLoginBase
    {
        public override void OnLogin(string str)
        {
            base.OnLogin(str);

        }

        public override void OnPay(string str)
        {
            base.OnLogin(str);
        }

        public override void OnLogout(string str)
        {
            base.OnLogin(str);
        }

        public override void OnSwitchPassport(string str)
        {
            base.OnLogin(str);
        }
    }

    class SdkLoginFactory
    {
        /// <summary>
        /// Always returns the UC strategy, whatever the pass type. SdkPaymentFactory, by contrast,
        /// chooses its strategy by pass type.
        /// </summary>
        public static SdkLoginBase create()
        {
            return new SdkLoginUc();
        }
    }

    public class SdkLoginManager
    {
        /// <summary>
        /// The listener receives the result string: JSON object text, or an empty string for a
        /// failed UC login.
        /// </summary>
        public delegate void SdkCallback(string str);
        private static SdkLoginManager _instance;
        private SdkLoginBase _sdk_login;
        /// <summary>
        /// Starts false, so the first On call runs init. init builds a fresh strategy that replaces
        /// the one made in the constructor and sets the flag, so later calls skip this step.
        /// </summary>
        private bool _is_init;

        private SdkCallback _on_login_callback;
        private SdkCallback _on_logout_callback;
        private SdkCallback _on_pay_callback;
        private SdkCallback _on_switch_passport_callback;

        public static SdkLoginManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new SdkLoginManager();
            }

            return _instance;
        }      

        private SdkLoginManager()
        {
            _sdk_login = SdkLoginFactory.create();
        }

        public void OnLogin(string jsonstr)
        {
            if (!_is_init || _sdk_login == null)
            {
                init();
            }

            _sdk_login.OnLogin(jsonstr);
            
        }

        public void OnPay(string jsonstr)
        {
            if (!_is_init || _sdk_login == null)
            {
                init();
            }

            _sdk_login.OnPay(jsonstr);
        }

        public void OnLogout(string jsonstr)
        {
            if (!_is_init || _sdk_login == null)
            {
                init();
            }

            _sdk_login.OnLogout(jsonstr);
        }

        private void init()
        {
            _is_init = true;
            _sdk_login = SdkLoginFactory.create();
        }

        public void OnSwitchPassport(string jsonstr)
        {
            if (!_is_init || _sdk_login == null)
            {
                init();
            }

            _sdk_login.OnSwitchPassport(jsonstr);
        }

        public void setLoginCallback(SdkCallback on_login_callback)
        {
            // Each set method replaces the previous listener. Only one delegate per event is kept,
            // and passing null removes it.
            _on_login_callback = on_login_callback;
        }

        public void setLogoutCallback(SdkCallback on_logout_callback)
        {
            _on_logout_callback = on_logout_callback;
        }

        public void setPayCallback(SdkCallback on_pay_callback)
        {
            _on_pay_callback = on_pay_callback;
        }

        public void setSwitchPassportCallback(SdkCallback on_switch_passport_callback)
        {
            _on_switch_passport_callback = on_switch_passport_callback;
        }

        public void callbackLogin(string jsonstr)
        {
            // With no listener registered the result is dropped, so a listener registered after a
            // result arrives does not receive that result.
            if(_on_login_callback != null)
            {
                _on_login_callback(jsonstr);
            }
        }

        public void callbackLogout(string jsonstr)
        {
            if (_on_logout_callback != null)
            {
                _on_logout_callback(jsonstr);
            }
        }

        public void callbackPay(string jsonstr)
        {
            if (_on_pay_callback != null)
            {
                _on_pay_callback(jsonstr);
            }
        }

        public void callbackSwitchPassport(string jsonstr)
        {
            if (_on_switch_passport_callback != null)
            {
                _on_switch_passport_callback(jsonstr);
            }
        }
    }
}
