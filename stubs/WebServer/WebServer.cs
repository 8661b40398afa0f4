// Stand-in for the game's web server, which is not rebuilt: it answers only the UC login's
// GET /channel/UC/verify.php?ssid=S on 127.0.0.1. Usage: WebServer PORT
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace WebServer
{
    public class WebServer
    {
        public static void Main(string[] args)
        {
            start(int.Parse(args[0]));
            System.Console.WriteLine("WebServer listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(() => serve(listener));
            return listener;
        }

        private static void serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                string body = "";

                if (context.Request.Url.AbsolutePath == "/channel/UC/verify.php")
                {
                    body = verify(context.Request.QueryString["ssid"]);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }

                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static string verify(string ssid)
        {
            if (string.IsNullOrEmpty(ssid))
            {
                return "{\"ret\":1}";
            }

            Dictionary<string, object> map = new Dictionary<string, object>();
            map.Add("ret", 0);
            map.Add("token", "token_" + ssid);
            map.Add("ssid", ssid);
            map.Add("passName", "uc_" + ssid);
            return JsonSerializer.Serialize(map);
        }
    }
}
