/*
 * Checks the SdkCenter scripts by what they print: each Android call is written to the console, so
 * capture swaps Console.Out and the tests match on the printed lines. SDK messages are built as
 * JSON with callbackType and data, then delivered by SendMessage to the SdkCenter object, which
 * Global.Start must create first. The login test also starts the web server on a free local port
 * and points WEB_ROOT at it. Tests run one at a time because singletons, the console and
 * environment variables are shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Nireus;
using SdkCenter;
using UnityEngine;
using Xunit;

//the singletons and the console are shared
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SdkCenterTests
{
    /// <summary>
    /// Each Android call prints as this prefix plus the method name, a space and its arguments.
    /// </summary>
    private const string ANDROID = "com.nortefen.dddmj.sdk.SdkManager.";

    /// <summary>
    /// Console.Out is restored in finally, so an action that throws does not leave later tests
    /// writing into this buffer; the result is everything written meanwhile.
    /// </summary>
    private static string capture(Action action)
    {
        StringWriter writer = new StringWriter();
        TextWriter old_out = Console.Out;
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old_out);
        }
        return writer.ToString();
    }

    private static void send(string callback_type, string data)
    {
        // For example send("logout", "l1") builds {"callbackType":"logout","data":"l1"}; data is
        // always a string, so JSON data such as the pay order is escaped inside it.
        string message = JsonSerializer.Serialize(new Dictionary<string, string> { { "callbackType", callback_type }, { "data", data } });
        GameObject.Find("SdkCenter").SendMessage("onCallbackMessage", message);
    }

    [Fact]
    public void startCreatesSdkCenterAndLogsIn()
    {
        string output = capture(Global.Start);

        Assert.Contains(ANDROID + "login {}", output);
    }

    [Fact]
    public void agentCallsReachAndroidWithTheirNameAndMapAsJson()
    {
        SdkAndroidAgentManager agent = SdkAndroidAgentManager.getInstance();
        var calls = new Dictionary<string, Action<Dictionary<string, string>>>
        {
            { "login", agent.login }, { "logout", agent.logout }, { "pay", agent.pay },
            { "switchPassport", agent.switchPassport }, { "enterUserCenter", agent.enterUserCenter },
            { "sendExtData", agent.sendExtData }, { "exitSdk", agent.exitSdk }, { "showExit", agent.showExit },
        };

        foreach (var call in calls)
        {
            string output = capture(() => call.Value(new Dictionary<string, string> { { "ROLE", "r1" } }));
            Assert.Contains(ANDROID + call.Key + " {\"ROLE\":\"r1\"}", output);
        }
        // A null map still reaches Android as an empty JSON object.
        Assert.Contains(ANDROID + "exitSdk {}", capture(() => agent.exitSdk(null)));
    }

    [Fact]
    public void ucPayAddsExtendDataOrderIdAndCallbackUrl()
    {
        capture(Global.Start);
        // WEB_ROOT ends in "/", so the expected callback URL is that root plus
        // pay_callback_uc.php.
        Environment.SetEnvironmentVariable("WEB_ROOT", "http://localhost/game/");
        Map<string, string> map = new Map<string, string> { { "PASSPORT_TOKEN", "t1" }, { "SERVER_ID", "3" }, { "PAY_ITEM", "gem60" } };

        string output = capture(() => SdkPaymentManager.getInstance().pay(map));

        // The output can hold other lines, so the pay line is picked out and only the JSON after
        // its prefix is parsed.
        string line = Array.Find(output.Split('\n'), l => l.StartsWith(ANDROID + "pay "));
        var sent = JsonSerializer.Deserialize<Dictionary<string, string>>(line.Substring((ANDROID + "pay ").Length));
        // EXTEND_DATA joins token, server id and item with "|": t1, 3 and gem60 give "t1|3|gem60".
        Assert.Equal("t1|3|gem60", sent["EXTEND_DATA"]);
        Assert.Equal("", sent["ORDER_ID"]);
        Assert.Equal("http://localhost/game/pay_callback_uc.php", sent["PAY_CALLBACK_URL"]);
    }

    [Fact]
    public void sdkMessagesReachTheirOwnCallbacks()
    {
        capture(Global.Start);
        Dictionary<string, string> received = new Dictionary<string, string>();
        SdkLoginManager.getInstance().setPayCallback(str => received["pay"] = str);
        SdkLoginManager.getInstance().setLogoutCallback(str => received["logout"] = str);
        SdkLoginManager.getInstance().setSwitchPassportCallback(str => received["switchPassport"] = str);

        send("pay", "{\"orderId\":\"o1\"}");
        send("logout", "l1");
        send("switchPassport", "s1");

        Assert.Equal("{\"orderId\":\"o1\"}", received["pay"]);
        Assert.Equal("l1", received["logout"]);
        Assert.Equal("s1", received["switchPassport"]);
    }

    [Fact]
    public void ucLoginIsVerifiedByTheWebServer()
    {
        capture(Global.Start);
        // Binding to port 0 lets the system choose a free port, which is released and then given
        // to the web server.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = WebServer.WebServer.start(port);
        Environment.SetEnvironmentVariable("WEB_ROOT", "http://127.0.0.1:" + port + "/");
        string received = null;
        SdkLoginManager.getInstance().setLoginCallback(str => received = str);

        // With ssid abc the server answers token_abc and uc_abc, and the login callback gets them
        // as passToken, passSsid and passName.
        send("login", "{\"ssid\":\"abc\"}");

        var login = JsonSerializer.Deserialize<Dictionary<string, string>>(received);
        Assert.Equal("token_abc", login["passToken"]);
        Assert.Equal("abc", login["passSsid"]);
        Assert.Equal("uc_abc", login["passName"]);

        // An empty ssid makes the server answer ret 1, and the callback gets an empty string.
        send("login", "{\"ssid\":\"\"}");
        Assert.Equal("", received);
        received = null;
        // Empty data leaves the login callback uncalled, so received stays null.
        send("login", "");
        Assert.Null(received);
        server.Stop();
        // With the server stopped the GET fails, HttpService passes null on, and the callback
        // again gets an empty string.
        send("login", "{\"ssid\":\"abc\"}");
        Assert.Equal("", received);
    }
}
