// Test helpers: each test starts the host on a fresh save folder and drives it like a player,
// stepping without sleeping. A leaderboard stand-in runs for the whole run on a free loopback
// port, and RANK_SERVER points the game at it before any test starts.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static RankServer Server;

    [ModuleInitializer]
    public static void Init()
    {
        Server = RankServer.Start();
        Environment.SetEnvironmentVariable("RANK_SERVER", Server.Url);
    }

    public static string NewSaveFolder() => Path.Combine(Path.GetTempPath(), "knight-test-" + Guid.NewGuid().ToString("N"));

    // Starts the game at scene 0 on the given (or a fresh) save folder.
    public static void Start(string save = null, int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Game_Manger.First_do = true;
        Host.RealTime = false;
        Host.Start(save ?? NewSaveFolder());
    }

    public static void Run(params string[] commands)
    {
        foreach (string c in commands)
            Host.Execute(c);
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    // The player's entry on the leaderboard stand-in, asked again for up to 3 s until it shows
    // the score (the game uploads it on a thread of its own).
    public static string Rank(string name, int score)
    {
        string rank = "";
        for (int i = 0; i < 30 && !rank.Contains("\"score\":" + score); i++)
        {
            System.Threading.Thread.Sleep(100);
            rank = HTTP.GetHttpResponse("http://203.0.113.10:80/Get_Myself_Rank?Game_Name=" + Uri.EscapeDataString(name));
        }
        return rank;
    }
}
