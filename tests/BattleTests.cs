// Battle (scene 1): levels, fights, enemies, the boss, hazards, game over, music, pause and exit,
// and the best-score upload, played through the scene as the example builds it. The player walks
// with W/A/S/D and swings with J or the buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit tests that drive the battle scene in simulated time. Each test calls Start, which boots
/// the game with a seed, redirects console output into log and loads scene 1 with the kept objects.
/// The test then feeds key holds and clicks through Game.Run and advances time with Host.Wait or
/// Until. Assertions read game singletons, saved data and the text of named UI objects. Most tests
/// end with NoErrors, which depends on log having been set by Start in the same test.
/// </summary>
public class BattleTests
{
    /// <summary>
    /// Replaced on every Start, so NoErrors sees only the current test's output.
    /// </summary>
    static StringWriter log;
    static Player P => Player.Instace;
    static Game_Manger G => Game_Manger.game_Manger;
    /// <summary>
    /// The game-over panel, found by type; null while none exists.
    /// </summary>
    static Draw_card_Manger End => UnityEngine.Object.FindObjectOfType<Draw_card_Manger>();

    // Scene 1 as scene 0's Start_Game leaves it: the kept objects (Scane_Mess filled from the save
    // as Cards_Main_manger does, three starting cards), then scene 1's build.
    static void Start(int seed = 2, string name = null, string max = "0")
    {
        Game.Start(null, seed);
        Draw_card_Manger.DoPro = false;
        log = new StringWriter();
        // Output from here on, including the load of scene 1, lands in log; anything printed by
        // Game.Start is not captured.
        Console.SetOut(log);
        // These objects are marked DontDestroyOnLoad before LoadNow, so they survive into scene 1
        // as they would from scene 0.
        GameObject[] kept = Battle.Kept();
        Save.Instance.Save_Data_Init_card(new Init_Card_Save { card1 = Card_Ctrl.Att_Card, card2 = Card_Ctrl.Flame, card3 = Card_Ctrl.Protect });
        // max must be an integer string, because it is parsed both for the save and for MaxScore.
        Save.Instance.Save_Data_Max(int.Parse(max));
        Scane_Mess.Instate.Name = name;
        Scane_Mess.Instate.Gold = int.Parse(Save.Instance.load_Data_Gold());
        Scane_Mess.Instate.MaxScore = int.Parse(max);
        foreach (GameObject g in kept)
            UnityEngine.Object.DontDestroyOnLoad(g);
        SceneManager.LoadNow(1);
    }

    static void NoErrors() => Assert.DoesNotContain("Exception:", log.ToString());
    /// <summary>
    /// Gives null when no object has that name; an object without a Text throws a
    /// NullReferenceException.
    /// </summary>
    static string Shown(string name) => GameObject.Find(name)?.GetComponent<Text>().text;
    /// <summary>
    /// The tag is spelled "Emeny" as the game uses it; gives the first tagged object, or null.
    /// </summary>
    static GameObject Enemy() => GameObject.FindGameObjectsWithTag("Emeny").FirstOrDefault();
    /// <summary>
    /// Invariant formatting keeps the decimal point under any locale: Key("J", 0.3f) sends "key J
    /// 0.3".
    /// </summary>
    static void Key(string key, float seconds) => Game.Run("key " + key + " " + seconds.ToString(CultureInfo.InvariantCulture));
    static void Click(string name) => Game.Run("click " + name);

    /// <summary>
    /// Checks done before each Host.Step of simulated time and stops at the first true or after the
    /// given seconds; it never fails on a timeout, so callers assert afterwards.
    /// </summary>
    static void Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Host.Step)
            Host.Wait(Host.Step);
    }

    // Holds D/A, then W/S, long enough to reach the point.
    static void Walk(Vector3 to)
    {
        // The hold time is distance over G.Speed: 2 units at a speed of 4 holds D for 0.5 s. This
        // assumes the speed does not change during the hold.
        Vector3 d = to - P.transform.position;
        if (Mathf.Abs(d.x) > 0.05f)
            Key(d.x > 0 ? "D" : "A", Mathf.Abs(d.x) / G.Speed);
        // Recomputed after the horizontal walk, since that walk may have shifted the player
        // vertically.
        d = to - P.transform.position;
        if (Mathf.Abs(d.y) > 0.05f)
            Key(d.y > 0 ? "W" : "S", Mathf.Abs(d.y) / G.Speed);
    }

    // Walks up to the enemy, faces it and swings (J) until it is gone.
    static void Fight(GameObject e, float seconds = 30)
    {
        // Ends when the enemy is destroyed (a destroyed object tests false) or time runs out; the
        // caller checks whether it died.
        float end = Time.time + seconds;
        while (e && Time.time < end)
        {
            Vector3 d = e.transform.position - P.transform.position;
            // Repositions when the enemy is more than 1 away horizontally, more than 0.6
            // vertically, or closer than 0.3. Example: enemy at x 5 and player at x 2 gives d.x 3,
            // so the player walks to x 4.2, 0.8 short on its own side.
            if (Mathf.Abs(d.x) > 1 || Mathf.Abs(d.y) > 0.6f || Mathf.Abs(d.x) < 0.3f)
                Walk(e.transform.position - new Vector3(d.x < 0 ? -0.8f : 0.8f, 0, 0));
            else
                Key(d.x > 0 ? "D" : "A", Host.Step);
            Key("J", 0.3f);
        }
    }

    // Level 1's enemy, killed by the sword; the ladder then leads to level 2.
    static void Clear_level_1()
    {
        Until(() => Enemy() != null, 3);
        Fight(Enemy());
        // Gives the ladder flag up to 1 s to clear, then a further second before walking onto the
        // ladder.
        Until(() => !GO_Next.Go_next.tizi, 1);
        Host.Wait(1);
        Walk(GO_Next.Go_next.transform.position);
        Host.Wait(0.1f);
    }

    static void Die()
    {
        // At 1 health the next hit ends the game. Up to 10 s are allowed for that hit and 7 s for
        // the game-over sequence that later checks rely on.
        P.Heath = 1;
        Until(() => P.Heath <= 0, 10);
        Host.Wait(7);
    }

    [Fact]
    public void Level_1_cleared_by_the_sword_and_the_ladder_builds_level_2()
    {
        Start();
        Host.Wait(0.1f);
        Assert.Equal("1", Shown("NowLevel_text"));
        Assert.Equal(3, Card_Manger.Instance.Cards.Length);
        Clear_level_1();
        Assert.Equal(1, Total.total.Emeny_num);
        Assert.Equal(2, G.Now_Level);
        Assert.Equal("2", Shown("Level"));
        Assert.Equal("2", Shown("NowLevel_text"));
        Host.Wait(1.6f);
        // After 1.6 s the new level's scene has replaced the first one, which has faded to alpha
        // 0.
        Assert.NotSame(G.Scance[0], G.Scan);
        Assert.Equal(0, G.Scance[0].GetComponentInChildren<SpriteRenderer>().color.a);
        Assert.Equal(1, G.Scan.GetComponentInChildren<SpriteRenderer>().color.a);
        // Level 2 may bring one or two enemies.
        Assert.InRange(GameObject.FindGameObjectsWithTag("Emeny").Length, 1, 2);
        NoErrors();
    }

    [Fact]
    public void The_attack_button_swings_the_sword_hurting_and_pushing_the_enemy()
    {
        Start();
        // Waits until an enemy is within 1 unit, inside the sword's reach.
        Until(() => Enemy() && Vector3.Distance(Enemy().transform.position, P.transform.position) <= 1, 5);
        GameObject e = Enemy();
        Key(e.transform.position.x > P.transform.position.x ? "D" : "A", Host.Step);
        float far = Mathf.Abs(e.transform.position.x - P.transform.position.x);
        Click("Att_button");
        Host.Wait(0.35f);
        // A single swing leaves the enemy at 1 health.
        Assert.Equal(1, e.GetComponent<Normal_Enemy>().Heath);
        // The hit must push the enemy more than 0.5 further away.
        Assert.True(Mathf.Abs(e.transform.position.x - P.transform.position.x) > far + 0.5f);
        NoErrors();
    }

    [Fact]
    public void Sprint_speeds_up_for_half_a_second_unhurt_then_cools_down()
    {
        Start();
        Host.Wait(0.1f);
        Click("Move_button");
        Assert.Equal(G.Add_Speed, G.Speed);
        Assert.False(P.CanInjurd);
        Host.Wait(0.5f);
        Assert.Equal(G.NormSpeed, G.Speed);
        Assert.True(P.CanInjurd);
        // A second press during the cooldown changes nothing.
        Click("Move_button");
        Assert.Equal(G.NormSpeed, G.Speed);
        Host.Wait(1);
        // 1.5 s after the first press the sprint works again, so the cooldown ends by then.
        Click("Move_button");
        Assert.Equal(G.Add_Speed, G.Speed);
        NoErrors();
    }

    // Level 1 spawns the kind under test; it hurts the player standing or fighting, and dies.
    [Theory]
    [InlineData(0, typeof(Normal_Enemy))]
    [InlineData(1, typeof(Emeny_Ctrl))]
    [InlineData(2, typeof(Cow))]
    [InlineData(3, typeof(Emeny_Ghost))]
    [InlineData(4, typeof(mage_Enemy))]
    [InlineData(5, typeof(Dun_Enemy))]
    public void Each_enemy_kind_hurts_the_player_and_dies_counted(int kind, Type script)
    {
        Start();
        // Copying the chosen prefab into slot 0 makes level 1 spawn this kind.
        Ctrl_Creat.ctrl.Emenys[0] = Ctrl_Creat.ctrl.Emenys[kind];
        Until(() => Enemy() != null, 3);
        GameObject e = Enemy();
        Assert.NotNull(e.GetComponent(script));
        // 30 health lets the player survive the hits taken while waiting and fighting.
        P.Heath = 30;
        Until(() => P.Heath < 30, 8);
        if (e.GetComponent<mage_Enemy>() is mage_Enemy mage)
        {
            // Hit by the sword, it is pushed back and jumps to one of its move points.
            int heath = mage.Heath;
            // Up to 50 fights of 0.1 s each, stopping as soon as a hit lands.
            for (int i = 0; i < 50 && mage.Heath == heath; i++)
                Fight(e, 0.1f);
            Host.Wait(0.3f);
            // The mage's height must now match one of its move points.
            Assert.Contains(e.transform.position.y, mage.trs.Select(t => t.position.y));
        }
        Fight(e);
        Assert.False(e);
        Assert.True(P.Heath < 30);
        // Exactly one kill is counted for level 1.
        Assert.Equal(1, Total.total.Emeny_num);
        Assert.Equal(P.Heath.ToString(), Shown("Heath"));
        NoErrors();
    }

    [Fact]
    public void A_shield_absorbs_a_hit_hits_shake_and_the_third_ends_the_game()
    {
        Start();
        // One shield charge, used up by the first hit, which leaves health at 3.
        P.Dont_Injure_num = 1;
        Until(() => P.Dont_Injure_num == 0, 6);
        Assert.Equal(3, P.Heath);
        Until(() => P.Heath < 3, 3);
        Assert.Equal("2", Shown("Heath"));
        // A hit shakes the camera off its resting place at (0, 0, -10).
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        // Right after a hit the player cannot be hurt.
        Assert.False(P.CanInjurd);
        Until(() => P.Heath <= 0, 10);
        Host.Wait(7);
        // Game over stops scene time and moves the end panel to x 100.
        Assert.Equal(0, Time_manger.time_Manger.ScanceTime.localTimeScale);
        Assert.Equal(100, End.transform.localPosition.x);
        // A score of 10 with no kills agrees with the 10 + 5 per kill used in the later-game test.
        Assert.Equal("10", Shown("Score"));
        Assert.Equal("2%", Shown("Text_percentage"));
        // The first game over gives Add_Heath_Card.
        Assert.Contains(Save.Instance.load(), c => c.card_type == Card_Ctrl.Add_Heath_Card);
        Assert.Equal("稀有", Shown("Card_quality"));
        Assert.Equal("10", Save.Instance.load_Data_Max());
        Assert.NotNull(GameObject.Find("NewMax"));
        NoErrors();
    }

    [Fact]
    public void Level_20_brings_the_fallen_knight_whose_death_shows_the_ladder()
    {
        Start(seed: 7);
        Until(() => Enemy() != null, 3);
        Fight(Enemy());
        // Set to 19, so the ladder leads to level 20.
        G.Now_Level = 19;
        Host.Wait(1);
        Walk(GO_Next.Go_next.transform.position);
        Host.Wait(0.5f);
        Assert.Equal(20, G.Now_Level);
        Assert.Equal("堕落骑士", Shown("Text_mubu"));
        Host.Wait(6);
        GameObject knight = GameObject.Find("堕落骑士");
        Assert.NotNull(knight);
        Assert.Equal(0.36f, GameObject.Find("Yueying_Boold").transform.localScale.x, 2);
        P.Heath = 100;
        // A shadow phase (every 20 s, 6 in 10): the knight vanishes while shadows fly in from the
        // markers and explode.
        Until(() => GameObject.Find("月影(Clone)") != null, 62);
        Assert.Null(GameObject.Find("堕落骑士"));
        // Waits for the knight to be reactivated after the shadow phase.
        Until(() => knight.activeSelf, 12);
        Fight(knight);
        Assert.False(knight);
        Assert.True(P.Heath < 100);
        // Two kills: level 1's enemy and the knight.
        Assert.Equal(2, Total.total.Emeny_num);
        Host.Wait(1.1f);
        Assert.False(GO_Next.Go_next.tizi);
        Assert.False(UnityEngine.Object.FindObjectOfType<Fall_manger>().Now_fall);
        NoErrors();
    }

    [Fact]
    public void A_spike_and_a_fire_hazard_hurt()
    {
        Start();
        Host.Wait(0.1f);
        GameObject[] device = Ctrl_Creat.ctrl.Device;
        // Level 1's shielded enemy spawns on a spike that hits it.
        Ctrl_Creat.ctrl.Emenys[0] = Ctrl_Creat.ctrl.Emenys[5];
        // Every spawn point is set to the spike's position, so the enemy appears on it.
        Array.Fill(Ctrl_Creat.ctrl.Pos, device[0].transform);
        device[0].SetActive(true);
        Until(() => Enemy() != null, 3);
        Host.Wait(0.1f);
        // The spike's hit leaves the shielded enemy at 9.
        Assert.Equal(9, Enemy().GetComponent<Dun_Enemy>().Dun_num);
        device[1].SetActive(true);
        Walk(device[1].transform.position);
        Host.Wait(0.1f);
        // Stepping on the second device takes one health, from 3 to 2.
        Assert.Equal(2, P.Heath);
        device[1].SetActive(false);
        device[6].SetActive(true);
        // The player stands 2.5 below the fire device and waits up to 6 s for its hit.
        Walk(device[6].transform.position - new Vector3(0, 2.5f, 0));
        Until(() => P.Heath < 2, 6);
        Assert.Equal(1, P.Heath);
        NoErrors();
    }

    // Later games: with a full bar (many kills) the sweep draws a card; with an empty one it pays
    // gold. The new best score is saved and sent to the leaderboard.
    [Theory]
    [InlineData(200, 3)]
    [InlineData(0, 1)]
    public void A_later_game_over_draws_a_card_or_gold_and_sends_a_best_score(int kills, int seed)
    {
        // A name unique to this run keeps leaderboard entries from different runs apart.
        string name = "骑士" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // Registers the name with score 0 on the leaderboard service before the game starts.
        HTTP.Post("http://203.0.113.10:80/Updata_Myself_Rank", new Dictionary<string, string> { { "name", name }, { "score", "0" } });
        // A saved best of 5 is below any score this game can reach, so the score becomes the new
        // best.
        Start(seed, name, "5");
        Total.total.Emeny_num = kills;
        Die();
        // 200 kills give 10 + 200 × 5 = 1010; none give 10.
        int score = 10 + kills * 5;
        Assert.Equal(score + "", Shown("Score"));
        Assert.Equal(score + "", Save.Instance.load_Data_Max());
        if (kills > 0)
            Assert.StartsWith("card", G.ZZcard.sprite.name);
        else
        {
            // With no kills the sweep pays 11 gold, starting from the saved 0.
            Assert.Equal("+11", Shown("gold_text"));
            Assert.Equal("11", Save.Instance.load_Data_Gold());
        }
        // Game.Rank returns the service's answer for the name, which must carry the uploaded
        // score.
        Assert.Contains("\"score\":" + score, Game.Rank(name, score));
        NoErrors();
    }

    [Fact]
    public void Restart_reloads_the_battle_and_exit_loads_the_city()
    {
        Start(1, null, "5");
        // Kept to show that the same Scane_Mess survives the restart.
        Scane_Mess kept = Scane_Mess.Instate;
        // The end key held for half a second ends the game once.
        Host.Wait(3);
        Key("T", 0.5f);
        Host.Wait(7);
        // The first game paid 11 gold.
        Assert.Equal("11", Save.Instance.load_Data_Gold());
        Click("Restart");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Same(kept, Scane_Mess.Instate);
        Host.Wait(0.1f);
        Assert.Equal("3", Shown("Heath"));
        Assert.Equal("1", Shown("NowLevel_text"));
        // The next game's gold adds to the last one's.
        Die();
        // 11 from the first game plus 11 from this one.
        Assert.Equal("22", Save.Instance.load_Data_Gold());
        Click("Exit");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        NoErrors();
    }

    [Fact]
    public void The_ad_revives_with_health_3_twice_then_ADEnd()
    {
        Start();
        Assert.True(AnyThinkAds.Api.ATRewardedVideo.Instance.hasAdReady("YOUR_REWARDED_PLACEMENT_ID"));
        // Two revives: Ad_Num drops to 1, then to 0.
        for (int i = 2; i > 0; i--)
        {
            Die();
            Assert.True(AnyThinkAds.Api.ATRewardedVideo.Instance.hasAdReady("YOUR_PLACEMENT_ID"));
            Click("Ad_Contiune");
            Assert.Equal(3, P.Heath);
            Assert.Equal("3", Shown("Heath"));
            Assert.Equal(1, Time_manger.time_Manger.PlayerTime.localTimeScale);
            Assert.Equal(i - 1, End.Ad_Num);
            Host.Wait(0.5f);
            // Half a second after the revive the end panel has moved off to the left.
            Assert.True(End.transform.position.x < 0);
        }
        // The third death shows ADEnd, and clicking the ad button no longer revives the player.
        Die();
        Assert.NotNull(GameObject.Find("ADEnd"));
        Click("Ad_Contiune");
        Assert.Equal(0, P.Heath);
        NoErrors();
    }

    [Fact]
    public void Music_pause_and_exit_in_battle()
    {
        Start();
        Host.Wait(2);
        Click("Music_button");
        Assert.True(Music_Ctrl.music.Mute);
        // The saved music setting is "0" while muted and "1" after unmuting.
        Assert.Equal("0", Save.Instance.load_Data_Music());
        Assert.NotNull(GameObject.Find("zt"));
        Click("Music_button");
        Assert.False(Music_Ctrl.music.Mute);
        Assert.Equal("1", Save.Instance.load_Data_Music());

        Click("Stop_Button");
        Assert.NotNull(GameObject.Find("ZTPanel"));
        Vector3 at = Enemy().transform.position;
        Host.Wait(1);
        // While paused the enemy stays put and the player takes no damage.
        Assert.Equal(at, Enemy().transform.position);
        Assert.Equal(3, P.Heath);
        Click("Counit_button");
        Assert.Null(GameObject.Find("ZTPanel"));
        Assert.Equal(1, Time_manger.time_Manger.ScanceTime.localTimeScale);

        Click("Main_button");
        Assert.NotNull(GameObject.Find("Exit_Panel"));
        // The attack button is hidden and scene time stopped while the exit panel is shown.
        Assert.Null(GameObject.Find("Att_button"));
        Assert.Equal(0, Time_manger.time_Manger.ScanceTime.localTimeScale);
        Click("Exit_No");
        Assert.NotNull(GameObject.Find("Att_button"));
        Assert.Equal(1, Time_manger.time_Manger.ScanceTime.localTimeScale);
        Click("Main_button");
        Click("Exit_Yes");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        NoErrors();
    }
}
