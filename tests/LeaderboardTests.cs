/*
 * Drives the game through scripted commands after posting entries to the rank server, then checks
 * on-screen texts, the saved name and the active scene. Unique keeps names from clashing with
 * entries left on the server by earlier runs. ServerDown points RANK_SERVER at a loopback port
 * where nothing listens; given a gate, it listens there and holds each request until the gate
 * opens. StartAndFetch waits in real time for the RankingManger worker to fill myself_rank before
 * advancing game time past the panel's read.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The first-run name and the leaderboard panel, against the leaderboard stand-in.
public class LeaderboardTests
{
    static readonly Func<string, string> T = City.T;
    static void Run(params string[] c) => City.Run(c);

    /// <summary>
    /// Guid format "N" is 32 hex digits without hyphens, so six of them are added, e.g. "排行"
    /// becomes "排行3f9a1c".
    /// </summary>
    static string Unique(string name) => name + Guid.NewGuid().ToString("N").Substring(0, 6);

    static void Post(string path, string name, int score) =>
        HTTP.Post("http://x" + path, new Dictionary<string, string> { { "name", name }, { "score", score.ToString() } });

    // Runs body with RANK_SERVER on a loopback port where nothing listens, or where a slow server
    // waits for open before passing each request on to the stand-in.
    static void ServerDown(Action body, ManualResetEventSlim open = null)
    {
        // Port 0 lets the OS pick a free port; stopping the probe releases it for the listener
        // below or for nobody.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener slow = new HttpListener();
        if (open != null)
        {
            // HttpListener prefixes must end with a slash.
            slow.Prefixes.Add("http://127.0.0.1:" + port + "/");
            slow.Start();
            new Thread(() =>
            {
                try
                {
                    // Requests are served one at a time; closing the listener in the finally below
                    // makes GetContext throw, which the empty catch turns into the end of this
                    // background thread.
                    while (true)
                    {
                        HttpListenerContext c = slow.GetContext();
                        // Once set, the event stays set, so every later request passes straight
                        // through.
                        open.Wait();
                        // The request is passed on as a GET of the same path and query, and the
                        // server's bytes are written back unchanged.
                        byte[] answer = new HttpClient().GetByteArrayAsync(Game.Server.Url + c.Request.RawUrl).Result;
                        c.Response.OutputStream.Write(answer);
                        c.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
        }
        // City.Start runs inside body, after this switch, so the game starts with the redirected
        // address.
        Environment.SetEnvironmentVariable("RANK_SERVER", "http://127.0.0.1:" + port);
        try
        {
            body();
        }
        finally
        {
            // Restores the normal server address even when body throws.
            Environment.SetEnvironmentVariable("RANK_SERVER", Game.Server.Url);
            slow.Close();
        }
    }

    [Fact]
    public void First_run_name_warns_refuses_a_taken_one_and_saves_a_fresh_one()
    {
        string taken = Unique("老骑士"), fresh = Unique("新骑士");
        Post("/Updata_Myself_Rank", taken, 5);
        string save = Game.NewSaveFolder();
        City.Start(save);
        // An empty name shows one warning, and after another 0.52 s (1.0 s in all) a second one.
        Run("wait 1", "click queding", "wait 0.48");
        Assert.Equal("我问你名字呢！", T("Creat_Take"));
        Run("wait 0.52");
        Assert.Equal("名字可不能是空的！", T("Creat_Take"));

        // The server already holds this name from the earlier post, so it is refused and no name
        // is saved.
        Run($"type Name_Text {taken}", "click queding", "wait 0.6");
        Assert.Equal("你名字和其他人重复啦！", T("Creat_Take"));
        Assert.Null(Save.Instance.load_Data_Name());

        Run($"type Name_Text {fresh}", "click queding", "wait 0.7");
        Assert.Equal(fresh, Save.Instance.load_Data_Name());
        // An accepted name moves to build index 2, and both objects named Dont_Die are still found
        // there.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Game.Find("Dont_Die"));
        Assert.NotNull(Game.Find("Dont_Die_Music"));
    }

    [Fact]
    public void With_the_server_down_a_new_name_stays_unsaved()
    {
        ServerDown(() =>
        {
            City.Start();
            // With no server answering, the name is not saved and the input stays open in scene 0.
            Run("wait 1", "type Name_Text " + Unique("无网"), "click queding", "wait 1");
            Assert.Null(Save.Instance.load_Data_Name());
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.True(City.Shown("Name_Input"));
        });
    }

    // The panel reads its worker thread's answers 3 s after the start: let the thread finish first.
    static RankingManger StartAndFetch(string save, bool up = true)
    {
        City.Start(save);
        Run("wait 0.1");
        RankingManger rm = UnityEngine.Object.FindObjectOfType<RankingManger>();
        // Waits up to 3000 ms of real time for the worker's answer, or only 300 ms when the server
        // is down and none will come.
        SpinWait.SpinUntil(() => rm.myself_rank != null, up ? 3000 : 300);
        Run("wait 3.5");
        Run(City.ToRanking);
        Run("click Att_button", "wait 0.6");
        // The precision of 1 compares to one decimal place after rounding.
        Assert.Equal(600, rm.transform.position.x, 1);
        return rm;
    }

    [Fact]
    public void Leaderboard_panel_shows_the_rows_and_the_players_rank()
    {
        string me = Unique("排行"), top = Unique("榜首");
        // me is added at 0 and then raised to 900001, so top at 900002 comes first and me second.
        Post("/Updata_Myself_Rank", me, 0);
        Post("/Update_Mysele_Score", me, 900001);
        Post("/Updata_Myself_Rank", top, 900002);
        RankingManger rm = StartAndFetch(City.SaveWith(s => { }, me));
        Assert.Equal("1", T("排名0"));
        Assert.Equal(top, T("名字0"));
        Assert.Equal("900002", T("分数0"));
        Assert.Equal(me, T("名字1"));
        Assert.Equal(me, T("MyName"));
        Assert.Equal("900001", T("Mysoce"));
        Assert.Equal("2", T("MyRand"));
        // When the list fills fewer than 30 rows, the first unused row, named by the list count,
        // must be hidden.
        if (rm.rank_list.Count < 30)
            Assert.False(City.Shown("Row" + rm.rank_list.Count));

        Run("click Rank_off", "wait 0.6");
        Assert.Equal(2300, rm.transform.position.x, 1);
        Assert.True(City.Shown("Att_button"));
    }

    // A server slower than the panel's 3 s: the rows come once it has answered.
    [Fact]
    public void A_slow_server_fills_the_panel_once_it_answers()
    {
        string me = Unique("慢网");
        Post("/Updata_Myself_Rank", me, 7);
        // The event starts unset, so the slow listener holds each request the game sends.
        ManualResetEventSlim open = new ManualResetEventSlim();
        ServerDown(() =>
        {
            City.Start(City.SaveWith(s => { }, me));
            // The panel's 3 s read passes with no answer; only then are requests released.
            Run("wait 3.5");
            open.Set();
            RankingManger rm = UnityEngine.Object.FindObjectOfType<RankingManger>();
            SpinWait.SpinUntil(() => rm.myself_rank != null, 3000);
            Run("wait 1");
            Assert.Equal(me, T("MyName"));
            Assert.Equal("7", T("Mysoce"));
        }, open);
    }

    [Fact]
    public void With_the_server_down_the_panel_stays_as_it_was()
    {
        ServerDown(() =>
        {
            // Rows and the player's fields keep their empty texts.
            StartAndFetch(City.SaveWith(s => { }, Unique("离线")), false);
            Assert.Equal("", T("名字0"));
            Assert.Equal("", T("MyName"));
            Assert.Equal("", T("MyRand"));
        });
    }
}
