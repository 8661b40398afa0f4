// The start: does the host's part (Unity boot, the Android SDK's messages) and the game's calls.
// Each line of standard input is an SDK message ({...}) or a call: METHOD KEY=VALUE ...
using System;
using Nireus;
using SdkCenter;
using UnityEngine;

class Program
{
    static void Main()
    {
        // Must run before the input loop, because the SDK-message branch below looks up the
        // SdkCenter object by name, and the tests likewise call Global.Start before sending any
        // message.
        Global.Start();

        SdkLoginManager login_manager = SdkLoginManager.getInstance();
        // Each game callback only prints what it receives, so the effect of an SDK message is
        // visible on standard output.
        login_manager.setLoginCallback(str => Console.WriteLine("game login: " + str));
        login_manager.setLogoutCallback(str => Console.WriteLine("game logout: " + str));
        login_manager.setPayCallback(str => Console.WriteLine("game pay: " + str));
        login_manager.setSwitchPassportCallback(str => Console.WriteLine("game switchPassport: " + str));

        string line;
        // ReadLine gives null at end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            // Any line starting with "{" is handed over whole as one SDK message, without being
            // parsed here.
            if (line.StartsWith("{"))
            {
                GameObject.Find("SdkCenter").SendMessage("onCallbackMessage", line);
                continue;
            }

            // RemoveEmptyEntries keeps repeated spaces from making empty words, so a blank line
            // gives no words and is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }

            Map<string, string> map = new Map<string, string>();
            for (int i = 1; i < words.Length; i++)
            {
                // Splitting into at most two parts keeps later "=" in the value, so "URL=a=b"
                // gives key URL and value "a=b"; a word with no "=" maps to "", and a repeated key
                // keeps its last value.
                string[] pair = words[i].Split('=', 2);
                map[pair[0]] = pair.Length > 1 ? pair[1] : "";
            }

            SdkAndroidAgentManager agent = SdkAndroidAgentManager.getInstance();
            switch (words[0])
            {
                // Pay goes through the payment manager, which the tests show adds EXTEND_DATA,
                // ORDER_ID and PAY_CALLBACK_URL before the call reaches Android; every other call
                // goes straight to the agent.
                case "pay": SdkPaymentManager.getInstance().pay(map); break;
                case "login": agent.login(map); break;
                case "logout": agent.logout(map); break;
                case "switchPassport": agent.switchPassport(map); break;
                case "enterUserCenter": agent.enterUserCenter(map); break;
                case "sendExtData": agent.sendExtData(map); break;
                case "exitSdk": agent.exitSdk(map); break;
                case "showExit": agent.showExit(map); break;
                default: Console.WriteLine("unknown call: " + words[0]); break;
            }
        }
    }
}
