// Stand-in for the game's server: serves the documents in this folder (the root config document
// init.json, the three level-data documents and the promotion picture) over HTTP on 127.0.0.1, on the
// port GAME_SERVER_PORT names or a free one. In the JSON documents "{server}" is replaced by the
// server's own base address, so the links inside them point back at it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

public static class GameServer
{
    static HttpListener listener;
    static string folder;

    public static string BaseAddress { get; private set; }

    /// <summary>Starts the server once per process and returns the root document's address.</summary>
    public static string Start()
    {
        lock (typeof(GameServer))
        {
            if (listener == null)
            {
                folder = Folder();
                int port;
                if (!int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out port)) port = FreePort();
                BaseAddress = "http://127.0.0.1:" + port + "/";
                listener = new HttpListener();
                listener.Prefixes.Add(BaseAddress);
                listener.Start();
                new Thread(Serve) { IsBackground = true, Name = "GameServer" }.Start();
            }
            return BaseAddress + "init.json";
        }
    }

    static string Folder([CallerFilePath] string source = "") { return Path.GetDirectoryName(source); }

    static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    static void Serve()
    {
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string file = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
            byte[] body = new byte[0];
            if (File.Exists(file) && !file.EndsWith(".cs"))
            {
                body = File.ReadAllBytes(file);
                if (file.EndsWith(".json")) body = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(body).Replace("{server}", BaseAddress));
            }
            else context.Response.StatusCode = 404;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
