// Stand-in for the geo and gift-pin web services the promo code screen calls: GET / answers the caller's country; POST /v2/giftpin/accounts/{account}/redeem/{code}/{origin} redeems a listed code once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

class Program
{
    static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
        Dictionary<string, string> countries = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "geo.txt"))
            .Select(line => line.Trim().Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries))
            .Where(parts => parts.Length == 2)
            .ToDictionary(parts => parts[0], parts => parts[1].Trim());
        HashSet<string> codes = new HashSet<string>(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "codes.txt"))
            .Select(line => line.Trim()).Where(line => line.Length > 0), StringComparer.OrdinalIgnoreCase);
        HashSet<string> used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            listener.Stop();
        };
        Console.WriteLine("[web] listening on http://127.0.0.1:" + port + "/");

        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception) when (!listener.IsListening)
            {
                break;
            }
            HttpListenerRequest request = context.Request;
            string caller = request.RemoteEndPoint.Address.ToString();
            string[] path = request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            int status;
            string body;
            if (request.HttpMethod == "GET" && path.Length == 0)
            {
                status = 200;
                body = countries.TryGetValue(caller, out string country) ? country : "Unknown";
            }
            else if (request.HttpMethod == "POST" && path.Length == 7 && path[0] == "v2" && path[1] == "giftpin" && path[2] == "accounts" && path[4] == "redeem")
            {
                string code = path[5];
                if (!codes.Contains(code))
                {
                    status = 404;
                    body = JsonSerializer.Serialize(new { error = "unknown code", code });
                }
                else if (!used.Add(code))
                {
                    status = 409;
                    body = JsonSerializer.Serialize(new { error = "code already redeemed", code });
                }
                else
                {
                    status = 200;
                    body = JsonSerializer.Serialize(new { account = path[3], code, origin = path[6], status = "redeemed" });
                }
            }
            else
            {
                status = 404;
                body = "not found";
            }
            Console.WriteLine("[web] " + request.HttpMethod + " " + request.Url.PathAndQuery + " from " + caller + ": " + status + " " + body);
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = body.StartsWith("{") ? "application/json" : "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
        Console.WriteLine("[web] stopped");
        return 0;
    }
}
