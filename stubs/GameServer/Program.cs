// Stand-in for the game's servers: an HTTP port and a socket port on 127.0.0.1 that log each request
// and answer it from a JSON reply file. It holds no game rules.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public static class Program
{
    static JsonNode replies;

    // A later reply file adds to the earlier ones, and replaces their entries of the same name.
    static void Merge(JsonNode file)
    {
        if (replies == null) { replies = file; return; }
        foreach (var section in file.AsObject().ToList())
        {
            replies[section.Key] ??= new JsonObject();
            foreach (var entry in section.Value.AsObject().ToList())
                replies[section.Key][entry.Key] = entry.Value.DeepClone();
        }
    }

    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: GameServer REPLYFILE [MORE REPLYFILES] [--http PORT] [--socket PORT]");
            return 2;
        }
        int httpPort = 18080, socketPort = 18081;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--http") httpPort = int.Parse(args[++i]);
            else if (args[i] == "--socket") socketPort = int.Parse(args[++i]);
            else Merge(JsonNode.Parse(File.ReadAllText(args[i])));
        }

        var http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
        http.Start();
        var tcp = new TcpListener(IPAddress.Loopback, socketPort);
        tcp.Start();
        Console.WriteLine("GameServer: http 127.0.0.1:" + httpPort + ", socket 127.0.0.1:" + socketPort);
        Task.Run(() => { while (true) { TcpClient c = tcp.AcceptTcpClient(); Task.Run(() => ServeSocket(c)); } });
        while (true)
        {
            ServeHttp(http.GetContext());
        }
    }

    static void ServeHttp(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath;
        string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
        Console.WriteLine("http " + ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " " + body);
        JsonNode reply = replies["http"]?[path];
        ctx.Response.StatusCode = reply == null ? 404 : 200;
        if (reply != null)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
        ctx.Response.Close();
    }

    // Framing of src/LNet/SocketProtocol.cs: the server first sends the seed as 4 hex digits; then each
    // packet is its body length as 4 hex digits and the body, scrambled with seed + body length.
    // Client bodies are plain JSON; server bodies are compressed (Common.ZlibCompress) before scrambling.
    static void ServeSocket(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            int seed = Random.Shared.Next(0x10000);
            var security = new LNet.Security(seed);
            stream.Write(Encoding.ASCII.GetBytes(seed.ToString("x4")));
            byte[] buf = new byte[65536];
            int have = 0;
            try
            {
                int n;
                while ((n = stream.Read(buf, have, buf.Length - have)) > 0)
                {
                    have += n;
                    while (have >= 4)
                    {
                        int len = Convert.ToInt32(Encoding.ASCII.GetString(buf, 0, 4), 16);
                        if (have < 4 + len) break;
                        byte[] body = buf[4..(4 + len)];
                        LNet.FTCode.ftcode(seed + len, 0, ref body, len);
                        have -= 4 + len;
                        Array.Copy(buf, 4 + len, buf, 0, have);
                        Answer(stream, security, Encoding.UTF8.GetString(body));
                    }
                }
            }
            catch (IOException) { }
            Console.WriteLine("socket closed");
        }
    }

    static void Answer(NetworkStream stream, LNet.Security security, string request)
    {
        JsonNode req = JsonNode.Parse(request);
        string cmd = (string)req["cmd"];
        string action = (string)req["params"]?["action"];
        string key = action == null ? cmd : cmd + "/" + action;
        Console.WriteLine("socket " + key + " " + request);
        JsonNode list = replies["socket"]?[key];
        if (list == null) return;
        foreach (JsonNode msg in list.AsArray())
        {
            byte[] body = security.Encrypt(Common.ZlibCompress.CompressBytesAddOne(Encoding.UTF8.GetBytes(msg.ToJsonString())));
            byte[] frame = new byte[4 + body.Length];
            Encoding.ASCII.GetBytes(body.Length.ToString("x4")).CopyTo(frame, 0);
            body.CopyTo(frame, 4);
            stream.Write(frame);
        }
    }
}
