// Stand-in for the game's server (moig.php): a small HTTP server on 127.0.0.1 that keeps the
// challenges and their results in memory.
// Start: GameServer <port> [line of the default challenge text ...]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer
{
    class Challenge
    {
        public string Name, Seconds, Data;
        public readonly List<string> Results = new List<string>();
    }

    readonly Dictionary<string, Challenge> challenges = new Dictionary<string, Challenge>();
    readonly HttpListener listener = new HttpListener();
    readonly Random random = new Random();
    readonly string text;

    public GameServer(int port, string text)
    {
        this.text = text;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        var lines = args.Length > 1 ? args.Skip(1) : new[] { "WE COME", "IN PEACE" };
        new GameServer(int.Parse(args[0]), string.Concat(lines.Select(l => l + "\n")));
        Console.WriteLine("game server on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            var query = context.Request.QueryString;
            string answer;
            lock (challenges) answer = context.Request.Url.AbsolutePath == "/moig.php" ? Answer(k => query[k] ?? "") : null;
            var body = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    string Answer(Func<string, string> query)
    {
        Challenge challenge;
        switch (query("action"))
        {
            case "text":
                return text;
            case "challenge":
                string uid;
                do uid = new string(Enumerable.Range(0, 8).Select(_ => "ABCDEFGHJKLMNPQRSTUVWXYZ23456789"[random.Next(32)]).ToArray());
                while (challenges.ContainsKey(uid));
                challenges[uid] = new Challenge { Name = query("name"), Seconds = query("seconds"), Data = query("data") };
                return uid;
            case "load":
                if (!challenges.TryGetValue(query("uid"), out challenge)) return "FAILED";
                return challenge.Data + "|" + challenge.Seconds + "," + challenge.Data.Count(c => !char.IsWhiteSpace(c));
            case "submit":
                if (!challenges.TryGetValue(query("uid"), out challenge)) return "FAILED";
                challenge.Results.Add(challenge.Name + "," + challenge.Seconds + "," + query("name") + "," + query("seconds"));
                return "OK";
            case "leaderboard":
                return challenges.TryGetValue(query("uid"), out challenge) ? string.Join("|", challenge.Results) : "";
            default:
                return null;
        }
    }
}
