// Stand-in for the game's leaderboard server: a plain in-memory HTTP server with the same paths
// (Get_Rank, Get_Myself_Rank, Updata_Myself_Rank, Update_Mysele_Score). Not the real server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

public class RankServer
{
    class Entry
    {
        public int Id;
        public string Name;
        public int Score;
    }

    static readonly JsonSerializerOptions Json = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };

    readonly HttpListener listener = new HttpListener();
    readonly List<Entry> entries = new List<Entry>();
    readonly object gate = new object();
    int nextId = 1;

    public int Port { get; private set; }

    /// <summary>Base address, e.g. "http://127.0.0.1:5080" (no trailing slash).</summary>
    public string Url
    {
        get { return "http://127.0.0.1:" + Port; }
    }

    /// <summary>Starts listening on http://127.0.0.1:port/ and serves requests in the background.</summary>
    public static RankServer Start(int port)
    {
        RankServer server = new RankServer();
        server.Port = port;
        server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.listener.Start();
        Task.Run(server.Loop);
        return server;
    }

    /// <summary>Starts on a free loopback port.</summary>
    public static RankServer Start()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return Start(port);
    }

    public void Stop()
    {
        listener.Close();
    }

    async Task Loop()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => Handle(context));
        }
    }

    void Handle(HttpListenerContext context)
    {
        int status;
        string body;
        try
        {
            string raw = context.Request.RawUrl ?? "/";
            int q = raw.IndexOf('?');
            string path = (q < 0 ? raw : raw.Substring(0, q)).TrimStart('/');
            var query = HttpUtility.ParseQueryString(q < 0 ? "" : raw.Substring(q + 1), Encoding.UTF8);
            var form = HttpUtility.ParseQueryString(ReadBody(context.Request), Encoding.UTF8);
            lock (gate)
            {
                status = Route(context.Request.HttpMethod + " " + path, query["Game_Name"], form["name"], form["score"], out body);
            }
        }
        catch (Exception ex)
        {
            status = 500;
            body = ex.Message;
        }
        Reply(context.Response, status, body);
    }

    /// <summary>Serves one request; call with the lock held. Returns the status code.</summary>
    int Route(string request, string gameName, string name, string scoreText, out string body)
    {
        List<Entry> ranked = entries.OrderByDescending(e => e.Score).ThenBy(e => e.Id).ToList();
        Entry found = entries.FirstOrDefault(e => e.Name == name);
        int score = 0;
        bool valid = !string.IsNullOrEmpty(name) && int.TryParse(scoreText, out score);
        body = "ok";
        switch (request)
        {
            case "GET Get_Rank":
                body = JsonSerializer.Serialize(
                    ranked.Take(30).Select(e => new { id = e.Id, name = e.Name, score = e.Score }), Json);
                return 200;
            case "GET Get_Myself_Rank":
                int index = ranked.FindIndex(e => e.Name == gameName);
                body = JsonSerializer.Serialize(
                    new { rowno = index + 1, score = index < 0 ? 0 : ranked[index].Score }, Json);
                return 200;
            case "POST Updata_Myself_Rank":
                if (!valid || found != null)
                {
                    body = valid ? "name already exists" : "name and integer score required";
                    return valid ? 500 : 400;
                }
                entries.Add(new Entry { Id = nextId++, Name = name, Score = score });
                return 200;
            case "POST Update_Mysele_Score":
                if (!valid)
                {
                    body = "name and integer score required";
                    return 400;
                }
                if (found != null)
                {
                    found.Score = score;
                }
                return 200;
            default:
                body = "not found";
                return 404;
        }
    }

    static string ReadBody(HttpListenerRequest request)
    {
        if (!request.HasEntityBody)
        {
            return "";
        }
        using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }

    static void Reply(HttpListenerResponse response, int status, string body)
    {
        try
        {
            byte[] data = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            bool json = body.StartsWith("[") || body.StartsWith("{");
            response.ContentType = (json ? "application/json" : "text/plain") + "; charset=utf-8";
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }
        catch (Exception)
        {
        }
    }
}
