using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests
{
    static StringWriter log;

    // Scene 1 as scene 0's Start_Game leaves it: the kept objects (Dont_Die filled from the save as
    // Cards_Main_manger does), then scene 1's build.
    public static void Start(int seed = 1, string save = null)
    {
        Game.Start(save, seed);
        log = new StringWriter();
        Console.SetOut(log);
        GameObject[] kept = Battle.Kept();
        Save.Instance.Save_Data_Init_card(new Init_Card_Save { card1 = Card_Ctrl.Att_Card, card2 = Card_Ctrl.Flame, card3 = Card_Ctrl.Protect });
        Scane_Mess.Instate.Name = Save.Instance.load_Data_Name();
        Scane_Mess.Instate.Gold = int.Parse(Save.Instance.load_Data_Gold());
        Scane_Mess.Instate.MaxScore = int.Parse(Save.Instance.load_Data_Max());
        foreach (GameObject g in kept)
            UnityEngine.Object.DontDestroyOnLoad(g);
        SceneManager.LoadNow(1);
    }

    static string[] Errors() => log.ToString().Split('\n').Where(l => l.Contains("Exception:")).ToArray();

    [Fact]
    public void Smoke()
    {
        Start();
        for (int i = 0; i < 10; i++)
        {
            Host.Wait(1);
            Host.Screen();
            foreach (GameObject e in GameObject.FindGameObjectsWithTag("Emeny"))
                Console.WriteLine("enemy " + e.name + " " + e.transform.position);
        }
        Assert.Empty(Errors());
    }
}
