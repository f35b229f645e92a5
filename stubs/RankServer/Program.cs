// Stand-in for the game's leaderboard server: command-line entry, `dotnet run -- PORT`.
using System;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        RankServer server = RankServer.Start(port);
        Console.WriteLine("RankServer listening on " + server.Url + "/");
        Thread.Sleep(Timeout.Infinite);
    }
}
