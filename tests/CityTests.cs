/*
 * Drives scene 0, the city, like a player. City.Start clears static flags that outlive a scene,
 * resets the rewarded-ad instance and starts the game. SaveWith writes a save folder before the
 * game starts and returns its path, so passing the same folder to City.Start twice acts as a
 * restart that loads what the first run saved. Tests walk along fixed key routes into the king,
 * knight, ranking or start zones, press Att_button to talk, shop or start a battle, and then read
 * texts, panel scales, clock scales and saved values.
 */
using System;
using System.IO;
using System.Linq;
using AnyThinkAds.Api;
using Chronos;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Scene 0 as the example builds it, driven like a player.
public static class City
{
    // Walks (W/A/S/D at speed 3) from the start point into a zone.
    public static readonly string[] ToKing = { "key A 1.7", "key W 0.67" };
    /// <summary>
    /// At speed 3, 1.7 s moves about 5.1 units sideways, 0.67 s about 2 up and 0.85 s about 2.55
    /// down, so the four routes reach four mirrored corners.
    /// </summary>
    public static readonly string[] ToKnight = { "key D 1.7", "key W 0.67" };
    public static readonly string[] ToRanking = { "key A 1.7", "key S 0.85" };
    public static readonly string[] ToStart = { "key D 1.7", "key S 0.85" };

    // The game's statics outlive a scene, as in Unity; a test starts from a fresh process state.
    public static void Start(string save = null, int seed = 1)
    {
        // These talk, ranking and walk flags are static, so a value left by an earlier test would
        // carry into this one.
        Player_main_Ctiy.Now_Take = Player_main_Ctiy.CBqs = false;
        ranking.NowRanking = ranking.NowStart = false;
        Figure.Takeing = false;
        // Rewarded-ad state is cleared, so each test's first ad pays the first-time amount.
        ATRewardedVideo.Instance.Clear();
        Game.Start(save, seed);
    }

    // A save folder written before the game starts (a player who has played before).
    public static string SaveWith(Action<Save> write, string name = "city-player")
    {
        // Each call gets a new uniquely named temp folder.
        string folder = Game.NewSaveFolder();
        // The engine is reset and persistentDataPath is pointed at the folder before the Save
        // object exists, so everything write stores lands in this folder.
        Engine.Reset();
        Application.persistentDataPath = folder;
        Directory.CreateDirectory(folder);
        Save save = new GameObject("Save").AddComponent<Save>();
        // A null name writes no player name.
        if (name != null)
            save.Save_Data_Name(name);
        write(save);
        return folder;
    }

    public static void Run(params string[] commands) => Game.Run(commands);
    /// <summary>
    /// Null when no object has that name. An object without a Text component would throw instead.
    /// </summary>
    public static string T(string name) => Game.Find(name)?.GetComponent<Text>().text;
    public static bool Shown(string name) => Game.Find(name) != null;
    public static float ScaleX(string name) => Game.Find(name).transform.localScale.x;
}

public class CityTests
{
    /// <summary>
    /// Aliases so the tests read T(...), Shown(...) and Run(...) unqualified.
    /// </summary>
    static readonly Func<string, string> T = City.T;
    static readonly Func<string, bool> Shown = City.Shown;
    static void Run(params string[] c) => City.Run(c);

    [Fact]
    public void Logo_plays_once_per_run_then_shows_the_views()
    {
        // After 1 s the logo shows with no attack button. By 4 s it is gone, the views are up and
        // First_do is false.
        City.Start(City.SaveWith(s => { }));
        Run("wait 1");
        Assert.Equal("Logo", T("Logo_Text"));
        Assert.False(Shown("Att_button"));
        Run("wait 3");
        Assert.False(Shown("Logo"));
        Assert.True(Shown("Att_button"));
        Assert.False(Game_Manger.First_do);

        // The city reloads after an exit. First_do stays false, so the logo is skipped and the
        // views show at once.
        Run("click Main_button", "click Exit_Yes", "wait 0.1");
        Assert.False(Shown("Logo"));
        Assert.True(Shown("Att_button"));
    }

    [Fact]
    public void Keys_and_joystick_walk_and_walls_stop_the_joystick()
    {
        City.Start(City.SaveWith(s => { }));
        // Pressing D for 1 s at speed 3 moves about 3 units, so x lands in 2.9 to 3.2.
        Run("wait 4", "key D 1");
        Vector3 p = GameObject.FindWithTag("Player").transform.position;
        Assert.InRange(p.x, 2.9f, 3.2f);

        Joystick joy = Game.Find("Joy").GetComponent<Joystick>();
        // The joystick is held 100 px left of its centre for 6 s. A wall stops the player between
        // -7.8 and -7.5, clears Can_L and flips the sprite to scale -1.
        joy.OnPointerDown(new PointerEventData { position = (Vector2)joy.transform.position + new Vector2(-100, 0) });
        Host.Wait(6);
        joy.OnPointerUp(null);
        p = GameObject.FindWithTag("Player").transform.position;
        Assert.InRange(p.x, -7.8f, -7.5f);
        Assert.False(Game_Manger.game_Manger.Can_L);
        Assert.Equal(-1, Game.Find("Player").transform.localScale.x);
    }

    [Fact]
    public void Music_button_mutes_saves_and_the_next_start_restores_it()
    {
        string save = City.SaveWith(s => { });
        City.Start(save);
        // Outside every zone the attack button plays the attack clip. The music button then mutes
        // and saves "0".
        Run("wait 4", "click Att_button");
        Assert.Equal("击杀", Music_Ctrl.music.Audio.clip.name);
        Run("click Music_button");
        Assert.True(Music_Ctrl.music.Mute);
        Assert.Equal("0", Save.Instance.load_Data_Music());

        // A restart on the same save starts muted with the audio source disabled. Unmuting
        // re-enables it and saves "1".
        City.Start(save);
        Run("wait 4");
        Assert.True(Music_Ctrl.music.Mute);
        Assert.False(Music_Ctrl.music.audioSource.enabled);
        Assert.True(Shown("zt"));
        Run("click Music_button");
        Assert.False(Music_Ctrl.music.Mute);
        Assert.True(Music_Ctrl.music.audioSource.enabled);
        Assert.Equal("1", Save.Instance.load_Data_Music());
    }

    [Fact]
    public void Pause_stops_both_clocks_until_continue_or_a_second_press()
    {
        City.Start(City.SaveWith(s => { }));
        // Pause sets every GlobalClock to 0. Continue, or a second Stop press, sets them all back
        // to 1.
        Run("wait 4", "click Stop_Button");
        Assert.All(UnityEngine.Object.FindObjectsOfType<GlobalClock>(), c => Assert.Equal(0, c.localTimeScale));
        Assert.True(Shown("ZTPanel"));
        Run("click Counit_button");
        Assert.False(Shown("ZTPanel"));
        Assert.All(UnityEngine.Object.FindObjectsOfType<GlobalClock>(), c => Assert.Equal(1, c.localTimeScale));
        Run("click Stop_Button", "click Stop_Button");
        Assert.All(UnityEngine.Object.FindObjectsOfType<GlobalClock>(), c => Assert.Equal(1, c.localTimeScale));
    }

    [Fact]
    public void Exit_prompt_stops_time_no_resumes_yes_reloads_the_city()
    {
        City.Start(City.SaveWith(s => { }));
        // The exit prompt stops the player clock and hides the joystick; No restores both.
        Run("wait 4", "click Main_button");
        Assert.True(Shown("Exit_Panel"));
        Assert.Equal(0, Time_manger.time_Manger.PlayerTime.localTimeScale);
        Assert.False(Shown("Joy"));
        Run("click Exit_No");
        Assert.False(Shown("Exit_Panel"));
        Assert.Equal(1, Time_manger.time_Manger.PlayerTime.localTimeScale);
        Assert.True(Shown("Joy"));

        Time_manger before = Time_manger.time_Manger;
        // Yes reloads scene 0. A new Time_manger instance replaces the old one, and its player
        // clock runs at 1.
        Run("click Main_button", "click Exit_Yes", "wait 0.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotSame(before, Time_manger.time_Manger);
        Assert.Equal(1, Time_manger.time_Manger.PlayerTime.localTimeScale);
    }

    [Fact]
    public void King_tells_a_short_story_or_asks_to_tell_a_long_one()
    {
        City.Start(City.SaveWith(s => { }));
        Run("wait 4");
        Run(City.ToKing);
        UnityEngine.Random.InitState(1); // 2 of 10: a short story
        Run("click Att_button", "wait 1");
        Assert.Equal("失落的国王", T("Take_Name"));
        Assert.False(Shown("Buy_card"));
        Assert.NotEmpty(T("Mess"));
        Assert.False(Shown("Take_Close"));
        // The close button only appears once the short story has run, so the test waits 6 s before
        // closing. After 1.1 s the panel is scaled to 0.
        Run("wait 6");
        Run("click Take_Close", "wait 1.1");
        Assert.Equal(0, City.ScaleX("Take_Panel"));
        Assert.True(Shown("Att_button"));

        UnityEngine.Random.InitState(2); // 7 of 10: the story prompt
        Run("click Att_button", "wait 1");
        Assert.Equal("愿意听我讲个故事吗?", T("Story_tile"));
        Run("click Story_Yes", "wait 0.6");
        Assert.False(Shown("Story_Yes"));
        // The shown line must be one of the possible story openings.
        string[] firstLines = { "我当然是国王", "-优雅的提琴手-", "我有没有给你讲过哭泣王子的故事", "-黑色的白雪-", "-灰色骑士-", "国王特别喜欢在城堡上面看夕阳" };
        Assert.Contains(T("Mess"), firstLines);
        // The story is closed while it is still running.
        Run("click ALL_Close", "wait 1.1");
        Assert.Equal(0, City.ScaleX("Take_Panel"));
        // Closed early, the story stops: no close button waits for the next talk.
        Run("wait 20");
        Assert.False(Shown("Take_Close"));

        // The same seed brings the prompt again. Story_No removes it and leaves the panel closed.
        UnityEngine.Random.InitState(2);
        Run("click Att_button", "wait 1", "click Story_No", "wait 0.6");
        Assert.False(Shown("故事提示"));
        Assert.Equal(0, City.ScaleX("Take_Panel"));
    }

    [Fact]
    public void Castle_knight_offers_the_shop_and_shows_the_deck_view_only()
    {
        City.Start(City.SaveWith(s => { }));
        Run("wait 4");
        Run(City.ToKnight);
        Run("click Att_button", "wait 1");
        Assert.Equal("城堡骑士", T("Take_Name"));
        // The knight's talk offers the shop button.
        Assert.True(Shown("Buy_card"));
        Assert.Equal("Hi,有什么需要我帮助的", T("Deck_tile"));
        // Deck_Yes slides the deck view to y 900, checked to one decimal place.
        Run("click Deck_Yes", "wait 0.6");
        Assert.Equal(900, Game.Find("Paizu").transform.position.y, 1);
        Run("click Slot0_Do", "wait 0.6");
        Assert.Equal("攻击卡", T("Mess_Name"));
        // Card details show, but without the Join button, because this view cannot change the
        // deck.
        Assert.False(Shown("Join"));
    }

    [Fact]
    public void Shop_sells_a_normal_and_a_rare_pack_and_refuses_without_gold()
    {
        // The save starts with 1000 gold.
        City.Start(City.SaveWith(s => s.Save_Data_Gold(1000)));
        Run("wait 4");
        Run(City.ToKnight);
        Run("click Att_button", "wait 1", "click Buy_card", "wait 0.5");
        Buy_Card shop = UnityEngine.Object.FindObjectOfType<Buy_Card>();
        // The shop panel opens at about 1.2125 scale.
        Assert.Equal(1.2125f, City.ScaleX("Buy_Card"), 3);

        UnityEngine.Random.InitState(2); // normal pack: a new normal card (Speedup)
        Run("click Buy");
        // 100 gold is paid and the new card is saved before its 9 s reveal finishes.
        Assert.Equal("900", Save.Instance.load_Data_Gold());
        Assert.Contains(Save.Instance.load(), c => c.card_type == Card_Ctrl.Speedup);
        Run("wait 9");
        Assert.Equal("更好的鞋子", T("Buying_Name"));
        Run("click Buying_Close", "wait 0.6");
        // Closing the reveal ends the purchase, and the new card appears in the collection's
        // second slot.
        Assert.False(shop.Buying);
        Assert.Equal("更好的鞋子", T("Slot1_Name"));

        // Left switches to the rare pack, priced at 300.
        Run("click Left");
        Assert.Equal("稀有卡包", T("Card_Type"));
        Assert.Equal("300", T("Gold2"));
        UnityEngine.Random.InitState(29); // rare pack, the 14% branch: Att_Card again, a duplicate
        Run("click Buy", "wait 8");
        Assert.Equal("卡牌 重复", T("Re_Text"));
        Run("click Buying_Close", "wait 0.6");
        Assert.False(shop.Buying);
        // Displayed gold is 900 - 300 + 120 = 720 after the duplicate, and the saved card count
        // stays at 2.
        Assert.Equal("720", T("Gold"));
        Assert.Equal(2, Save.Instance.load().Count);
        UnityEngine.Random.InitState(1); // then a new card, revealed as new
        // Another rare pack costs 300, taking the saved gold from 720 to 420.
        Run("click Buy", "wait 8");
        Assert.Equal("伤害卡", T("Buying_Name"));
        Assert.NotEqual("卡牌 重复", T("Re_Text"));
        Run("click Buying_Close", "wait 0.6");

        // Only the in-memory gold is lowered to 50. The refused purchase shows its message and
        // leaves the saved 420 unchanged.
        Scane_Mess.Instate.Gold = 50;
        Run("click Buy", "wait 0.5");
        Assert.Equal("金币不足", T("NoNoNo"));
        Assert.Equal("420", Save.Instance.load_Data_Gold());
    }

    [Fact]
    public void Ad_pays_100_then_30_on_the_same_day()
    {
        City.Start(City.SaveWith(s => { }));
        Run("wait 4");
        // An ad must report ready before the ad button is used.
        Assert.True(ATRewardedVideo.Instance.hasAdReady("YOUR_REWARDED_PLACEMENT_ID"));
        Run("click ViodeAD", "wait 0.5");
        Assert.Equal("本次可得   100金币     每日刷新", T("AD_Text"));
        // The first view pays 100, and the text then offers 30 for the same day. The second pays
        // 30, so saved and shown gold are both 130.
        Run("click AD_Yes");
        Assert.Equal("100", Save.Instance.load_Data_Gold());
        Assert.Equal("本次可得   30金币     每日刷新", T("AD_Text"));
        Run("click AD_Yes");
        Assert.Equal("130", Save.Instance.load_Data_Gold());
        Assert.Equal("130", T("Gold"));
        // AD_No scales the gold panel to 0.
        Run("click AD_No", "wait 0.5");
        Assert.Equal(0, City.ScaleX("AD_Get_Gold"));
    }

    [Fact]
    public void Collection_loads_the_save_shows_details_and_switches_tabs()
    {
        City.Start(City.SaveWith(s =>
        {
            // Two cards are owned, and the second is marked locked.
            s.Save_Data(new() { new Cards_Type { card_type = Card_Ctrl.Att_Card }, new Cards_Type { card_type = Card_Ctrl.Flame, locking = true } });
            s.Save_Data_Gold(250);
            s.Save_Data_Max(77);
        }, "收藏家"));
        Run("wait 4");
        Assert.Equal("攻击卡", T("Slot0_Name"));
        Assert.Equal("火焰灾厄", T("Slot1_Name"));
        // The locked card shows its lock mark. There is no third slot because only two cards are
        // saved.
        Assert.True(Shown("Slot1_Fengccun"));
        Assert.False(Shown("Slot2_Do"));
        Assert.Equal("250", T("Gold"));
        // Best score and name come from the save into Scane_Mess.
        Assert.Equal(77, Scane_Mess.Instate.MaxScore);
        Assert.Equal("收藏家", Scane_Mess.Instate.Name);
        Run("click Slot1_Do", "wait 0.6");
        Assert.Equal("火焰灾厄", T("Mess_Name"));
        Assert.Equal("造成范围伤害", T("Mess_Text"));

        // In the Find view, the rare tab shows only its own panel. The epic tab then replaces it.
        Run("click Find", "wait 0.4", "click Rare_button");
        Assert.Equal(1.3f, City.ScaleX("Find_Game"), 3);
        Assert.True(Shown("Rate_Panel"));
        Assert.False(Shown("Start_panelk") || Shown("Nor_mal_Panel") || Shown("Epic_Panel"));
        Run("click Epic_button");
        Assert.True(Shown("Epic_Panel"));
        Assert.False(Shown("Rate_Panel"));
    }

    [Fact]
    public void Starting_cards_fill_slots_and_come_back_after_a_restart()
    {
        // The save owns Att_Card and Speedup, with no starting cards chosen.
        string save = City.SaveWith(s => s.Save_Data(new() { new Cards_Type { card_type = Card_Ctrl.Att_Card }, new Cards_Type { card_type = Card_Ctrl.Speedup } }));
        City.Start(save);
        Run("wait 4");
        Run(City.ToStart);
        // Add1 opens the deck view at y 900 for starting slot 1.
        Run("click Att_button", "wait 0.6", "click Initial", "wait 0.4", "click Add1", "wait 0.6");
        Assert.Equal(900, Game.Find("Paizu").transform.position.y, 1);
        // Att_Card joins slot 1. Add3 then puts Speedup, in the second collection slot, into slot
        // 3, so slot 2 stays empty and is not shown.
        Run("click Slot0_Do", "wait 0.6", "click Join", "click Add3", "wait 0.6", "click Slot1_Do", "wait 0.6", "click Join", "wait 0.6");
        Assert.Equal("Attack", T("card1_text"));
        Assert.Equal("Buff", T("card3_text"));
        Assert.False(Shown("card2"));
        Assert.Equal(Card_Ctrl.Speedup, Scane_Mess.Instate.card3);

        // After a restart the chosen cards are back within 1.5 s, and the empty slot reads Noon.
        City.Start(save);
        Run("wait 1.5");
        Assert.Equal("Attack", T("card1_text"));
        Assert.Equal("Buff", T("card3_text"));
        Assert.Equal(Card_Ctrl.Att_Card, Scane_Mess.Instate.card1);
        Assert.Equal(Card_Ctrl.Noon, Scane_Mess.Instate.card2);
        Assert.Equal(Card_Ctrl.Speedup, Scane_Mess.Instate.card3);
    }

    [Fact]
    public void Start_zone_opens_the_start_panel_and_loads_the_battle_with_the_cards()
    {
        // The starting cards are saved before the game starts, with Noon in the middle slot.
        City.Start(City.SaveWith(s => s.Save_Data_Init_card(new Init_Card_Save { card1 = Card_Ctrl.Att_Card, card2 = Card_Ctrl.Noon, card3 = Card_Ctrl.Att_Card })));
        Run("wait 4");
        Run(City.ToStart);
        Run("click Att_button", "wait 0.6");
        // The start panel slides in to x 1200 and, when closed, back to x -1000.
        Assert.Equal(1200, Game.Find("Start_Panel").transform.position.x, 1);
        Run("click Start_Close", "wait 0.4");
        Assert.Equal(-1000, Game.Find("Start_Panel").transform.position.x, 1);
        Assert.True(Shown("Att_button"));
        Run("click Att_button", "wait 0.6", "click Start_Game", "wait 0.5");
        // Start_Game loads scene 1 with the objects that survive loading and the saved cards.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Shown("Dont_Die") && Shown("Dont_Die_Music"));
        Assert.Equal(Card_Ctrl.Att_Card, Scane_Mess.Instate.card1);
        Assert.Equal(Card_Ctrl.Noon, Scane_Mess.Instate.card2);
        Assert.Equal(Card_Ctrl.Att_Card, Scane_Mess.Instate.card3);
        // Back in the city, away from the zone, the attack button attacks.
        Run("wait 1", "click Main_button", "click Exit_Yes", "wait 4", "click Att_button", "wait 0.6");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(-1000, Game.Find("Start_Panel").transform.position.x, 1);
        Assert.True(Shown("Att_button"));
    }

    [Fact]
    public void Townsfolk_walk_talk_and_light_up_near_the_player()
    {
        City.Start(City.SaveWith(s => { }));
        GameObject figure = Game.Find("Figure");
        Vector3 start = figure.transform.position;
        Run("wait 5");
        // The townsperson moves on its own within 5 s.
        Assert.NotEqual(start, figure.transform.position);
        // It stops while the player is in the king's zone and walks on once the player leaves.
        Run(City.ToKing);
        Vector3 stop = figure.transform.position;
        Run("wait 1");
        Assert.Equal(stop, figure.transform.position);
        // Walking back down and right leaves the king's zone.
        Run("key S 0.67", "key D 1.7", "wait 1");
        Assert.NotEqual(stop, figure.transform.position);

        string[] lines = { "一个好的骑士", "冲冲冲", "你真是一个优秀的骑士", "得分真高啊", "我的剑好久没有磨炼了", "或许应该把剑插到火堆里试试" };
        // The talk timer is set just under the 10 s mark, so it is crossed within the next second.
        UnityEngine.Object.FindObjectOfType<Knight>().take_Time = 9.9f; // the 10 s mark is near
        UnityEngine.Random.InitState(1); // 2 of 10: it talks
        Run("wait 1");
        Assert.Contains(T("Knight_Text"), lines);

        // Walking up brings the player near the knight, whose light reaches 0.8 alpha. Placing the
        // player on the townsperson lights it the same way.
        Run("key W 0.6", "wait 1.1");
        Assert.Equal(0.8f, Game.Find("Knight_光").GetComponent<SpriteRenderer>().color.a, 2);
        GameObject.FindWithTag("Player").transform.position = figure.transform.position;
        Run("wait 0.5");
        Assert.Equal(0.8f, Game.Find("Figure_光").GetComponent<SpriteRenderer>().color.a, 2);
        // It goes on from point to point, pausing at each for under 10 s.
        Run("wait 30");
        // The position sampled at 30 s must differ from the one 20 s later.
        Vector3 at = figure.transform.position;
        Run("wait 20");
        Assert.NotEqual(at, figure.transform.position);
    }

    [Fact]
    public void Gold_view_follows_the_gold_and_play_time_is_kept()
    {
        string save = City.SaveWith(s => s.Save_Data_Gold(42));
        City.Start(save);
        Run("wait 4");
        // The saved 42 is shown. Changing Scane_Mess gold to 7 updates the view within 0.1 s.
        Assert.Equal("42", T("Gold"));
        Scane_Mess.Instate.Gold = 7;
        Run("wait 0.1");
        Assert.Equal("7", T("Gold"));
        float kept = PlayerPrefs.GetFloat("DeletTime");
        // About 4 s of play are stored under DeletTime, between 3 and 4.2.
        Assert.InRange(kept, 3, 4.2f);

        City.Start(save);
        Run("wait 3");
        // After a restart and 3 s more, the stored time has grown past kept + 2, so it continues
        // from the saved value.
        Assert.True(PlayerPrefs.GetFloat("DeletTime") > kept + 2);
    }

    [Fact]
    public void Red_packet_calls_the_android_activity()
    {
        City.Start(City.SaveWith(s => { }));
        Run("wait 4");
        // Console output is captured only around the click. The finally block restores the
        // previous writer even if the click throws.
        StringWriter log = new StringWriter();
        TextWriter before = Console.Out;
        Console.SetOut(log);
        try
        {
            Run("click RedPacket");
        }
        finally
        {
            Console.SetOut(before);
        }
        // The click must have printed this activity call.
        Assert.Contains("currentActivity.ShowRedPacket()", log.ToString());
    }
}
