using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrideRia;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One game started by the host in its own temp folder, driven by the host's commands.</summary>
public class HostedGame
{
    public readonly string Dir;
    public readonly Host Host;
    public string All;
    public int Sum, Before;

    /// <summary>Each game's data folder lies under one folder, emptied when the tests start.</summary>
    static readonly string Root = Path.Combine(Path.GetTempPath(), "tiles-tests");

    static HostedGame()
    {
        if (Directory.Exists(Root)) Directory.Delete(Root, true);
    }

    public HostedGame(string scene = null, string dir = null)
    {
        Dir = dir ?? Directory.CreateDirectory(Path.Combine(Root, Guid.NewGuid().ToString("N"))).FullName;
        Host = new Host(Dir, scene);
        All = Host.TakeOutput();
    }

    /// <summary>A start at LoadingScene, waited into HomeScene; dir repeats an earlier start's folder.</summary>
    public static HostedGame Home(string dir = null)
    {
        var g = new HostedGame(null, dir);
        g.Until("== HomeScene");
        return g;
    }

    public string Run(params string[] lines)
    {
        string s = string.Concat(lines.Select(Host.Run));
        All += s;
        return s;
    }

    /// <summary>The screen as it is now.</summary>
    public string Screen => Run("wait 0");

    public string Until(string text, int seconds = 90)
    {
        string s = "";
        for (int i = 0; i < seconds * 2 && !s.Contains(text); i++) s += Run("wait 0.5");
        return s;
    }

    /// <summary>From HomeScene: a game in that mode (through the tutorial the first time), waited until play begins.</summary>
    public string Play(string mode)
    {
        string s = Run("click " + mode);
        if (s.Contains("== TutScene")) s += Run("click Finish");
        return s + Run("wait 3");
    }

    public static MTBoard Board => UnityEngine.Object.FindObjectOfType<MTBoard>();
    public static List<Cell<MTTile>> Tiles => Board.nonEmptyCells;
    public static string Tap(Cell<MTTile> c) => "tap " + c.coord.row + " " + c.coord.col;

    /// <summary>Taps two tiles whose sum passes ok, waiting for spawns until there is such a pair.</summary>
    public string Merge(Func<int, bool> ok)
    {
        for (int i = 0; i < 30; i++)
        {
            var tiles = Tiles.Where(c => c.tile.number < 10).ToList();
            foreach (var a in tiles)
                foreach (var b in tiles)
                    if (a != b && ok(a.tile.number + b.tile.number))
                    {
                        Sum = a.tile.number + b.tile.number;
                        Before = Tiles.Count;
                        return Run(Tap(a), Tap(b));
                    }
            Run("wait 1");
        }
        throw new Exception("no pair of tiles");
    }

    /// <summary>An app center on a free local port answering status; bodies gets "PATH BODY" of each request.</summary>
    public static HttpListener Serve(int status, List<string> bodies)
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        var http = new HttpListener();
        http.Prefixes.Add(url);
        http.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                var c = await http.GetContextAsync();
                lock (bodies) bodies.Add(c.Request.Url.AbsolutePath + " " + new StreamReader(c.Request.InputStream).ReadToEnd());
                c.Response.StatusCode = status;
                c.Response.Close();
            }
        });
        Environment.SetEnvironmentVariable("APP_CENTER_URL", url);
        return http;
    }
}
