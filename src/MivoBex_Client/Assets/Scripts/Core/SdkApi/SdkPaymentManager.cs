/*
 * Prepares a payment request and hands it to the native SDK. SdkPaymentManager picks a channel
 * strategy once, using the pass type that is current at its first use. pay asks that strategy for
 * extend data, an order id and a callback URL, and adds them to the caller's map under
 * EXTEND_DATA, ORDER_ID and PAY_CALLBACK_URL. It then sends the map through
 * SdkAndroidAgentManager.pay.
 */
using Nireus;
using UnityEngine;

namespace SdkCenter
{
    /// <summary>
    /// This is the fallback for any pass type other than UC: all three values are empty strings.
    /// </summary>
    class SdkPaymentBase
    {
        public virtual string getOrderId(Map<string, string> map)
        {
            return "";
        }

        public virtual string getExtendData(Map<string, string> map)
        {
            return "";
        }

        public virtual string getPayCallbackUrl()
        {
            return "";
        }
    }

    class SdkPaymentUC : SdkPaymentBase
    {
        public override string getOrderId(Map<string, string> map)
        {
            return "";
        }

        public override string getExtendData(Map<string, string> map)
        {
            string extend_data = "";

            // The map must hold PASSPORT_TOKEN, SERVER_ID and PAY_ITEM. Example: token t1, server
            // 3 and item gem10 give t1|3|gem10.
            string token = map["PASSPORT_TOKEN"];
            string server_id = map["SERVER_ID"];
            string pay_item = map["PAY_ITEM"];

            extend_data = token + "|" + server_id + "|" + pay_item;

            return extend_data;
        }

        public override string getPayCallbackUrl()
        {
            // The payment notification address is the web root followed by pay_callback_uc.php.
            return Utils.getWebRoot() + "pay_callback_uc.php";
        }
    }

    class SdkPaymentFactory
    {
        public static SdkPaymentBase create(string pass_type)
        {
            switch (pass_type)
            {
                case "UC":
                    return new SdkPaymentUC();
            }

            return new SdkPaymentBase();
        }
    }

    public class SdkPaymentManager
    {
        private static SdkPaymentManager _instance;
        private SdkPaymentBase _payment;

        public static SdkPaymentManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new SdkPaymentManager();
            }

            return _instance;
        }
        private SdkPaymentManager()
        {
            // The pass type is read only here, so it must be set before getInstance is first
            // called; Global.startApp sets it to UC.
            _payment = SdkPaymentFactory.create(GlobalData.getInstance().getPassType());
        }

        public void pay(Map<string, string> map)
        {
            string extend_data = _payment.getExtendData(map);
            string order_id = _payment.getOrderId(map);
            string pay_callback_url = _payment.getPayCallbackUrl();

            // These keys are added to the caller's own map object, so the caller sees them after
            // pay returns.
            map.Add("EXTEND_DATA", extend_data);
            map.Add("ORDER_ID", order_id);
            map.Add("PAY_CALLBACK_URL", pay_callback_url);

            SdkAndroidAgentManager.getInstance().pay(map);
        }

        public void onPay(string json_str)
        {

        }
    }
}
