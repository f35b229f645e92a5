/*
 * Drives the battle hand in scene 1 like a player and checks what each card does. Every test calls
 * Start, which saves three starting cards, carries the kept objects into scene 1, puts the chosen
 * enemy kind first and can roll the hand out. It then issues drags, presses and clicks through
 * Game.Run and asserts enemy health, the hand's card kinds, player stats, camera size and clock
 * scales. Hand and Kinds re-read the live Card_Manger instance on each use, so they show the hand
 * as it is after the last step. Console output goes to log from Start on, and No_Errors checks it
 * for printed exception text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The hand, playing cards (DragUI), card drops; in scene 1 from its first level.
public class CardTests
{
    /// <summary>
    /// Replaced on every Start, so it holds only the output of the current test's game.
    /// </summary>
    static StringWriter log;
    static Card_Manger Hand => Card_Manger.Instance;
    /// <summary>
    /// Card kinds in hand order, as enum names, so asserts compare against arrays like { "Flame",
    /// "Protect" }.
    /// </summary>
    static string[] Kinds => Hand.Cards.Select(c => c.GetComponent<Card>().card_Catrl.ToString()).ToArray();

    // Scene 1 with the starting cards that scene 0 saved (Init_Cards), its goblin (or the given
    // kind of enemy) up, and the hand rolled out.
    static void Start(Card_Ctrl card1, Card_Ctrl card2, Card_Ctrl card3, bool roll_Out = true, int enemy = 0)
    {
        // The game starts in scene 0 first, which provides the Save instance the starting cards
        // are written to.
        Game.Start();
        log = new StringWriter();
        Console.SetOut(log);
        // These objects are marked DontDestroyOnLoad so they survive the switch to scene 1.
        GameObject[] kept = Battle.Kept();
        Save.Instance.Save_Data_Init_card(new Init_Card_Save { card1 = card1, card2 = card2, card3 = card3 });
        foreach (GameObject g in kept)
            UnityEngine.Object.DontDestroyOnLoad(g);
        SceneManager.LoadNow(1);
        // Copies the entry at index enemy over entry 0, so that kind appears in place of the first
        // enemy; with the default 0 nothing changes.
        Ctrl_Creat.ctrl.Emenys[0] = Ctrl_Creat.ctrl.Emenys[enemy];
        // Two seconds of game time pass before the hand is touched, and the enemy is expected to
        // be up by then.
        Host.Wait(2);
        if (roll_Out)
            Game.Run("click Card_rool_out", "wait 1");
    }

    /// <summary>
    /// Null once the goblin clone is destroyed, which the tests assert after the killing blow.
    /// </summary>
    static Normal_Enemy Goblin => Game.Find("哥布林(Clone)")?.GetComponent<Normal_Enemy>();
    static string Heath => Game.Find("Heath").GetComponent<Text>().text;

    /// <summary>
    /// Checks the captured console text, so it only sees exceptions that were printed.
    /// </summary>
    static void No_Errors() => Assert.DoesNotContain("Exception:", log.ToString());

    [Fact]
    public void Attack_cards_hit_the_enemy_under_their_icon_and_leave_the_hand()
    {
        // "#1" picks the first card. The goblin starts at 2 health, as the empty-ground test
        // shows, and the attack card leaves it at 1.
        Start(Card_Ctrl.Att_Card, Card_Ctrl.Flame, Card_Ctrl.Protect);
        Game.Run("drag Card(Clone)#1 哥布林(Clone)", "wait 1");
        Assert.Equal(1, Goblin.Heath);
        Assert.Equal(new[] { "Flame", "Protect" }, Kinds);
        // The played attack card counts as one in Card_num.
        Assert.Equal(1, Total.total.Card_num);
        // Flame's icon hits all around it: the goblin's last point.
        Game.Run("drag Card(Clone)#1 哥布林(Clone)", "wait 1");
        Assert.Null(Goblin);
        Assert.Equal(new[] { "Protect" }, Kinds);
        No_Errors();
    }

    // The icon passes over a second goblin on its way; that one leaving doesn't lose the first.
    [Fact]
    public void An_attack_card_keeps_its_enemy_when_another_under_the_icon_leaves()
    {
        Start(Card_Ctrl.Att_Card, Card_Ctrl.Flame, Card_Ctrl.Protect);
        // The first card's screen point in world units. The first goblin is placed 6 units above
        // it and the clone 4.9 units above it, so the clone lies between the card and its target.
        Vector3 from = Camera.main.ScreenToWorldPoint(Host.ScreenPoint(Hand.Cards[0]));
        Normal_Enemy first = Goblin;
        first.transform.position = new Vector3(from.x, from.y + 6, 0);
        GameObject second = UnityEngine.Object.Instantiate(first.gameObject, new Vector3(from.x, from.y + 4.9f, 0), Quaternion.identity);
        Game.Run("drag Card(Clone)#1 哥布林(Clone)", "wait 1");
        // Only the targeted goblin loses a point: first goes 2 to 1, while the copy keeps its 2.
        Assert.Equal(1, first.Heath);
        Assert.Equal(2, second.GetComponent<Normal_Enemy>().Heath);
        No_Errors();
    }

    // Card hits don't knock back: the enemy goes on and hurts the player.
    [Theory]
    [InlineData(0, typeof(Normal_Enemy))]
    [InlineData(1, typeof(Emeny_Ctrl))]
    public void An_enemy_hit_by_a_card_fights_on(int kind, Type script)
    {
        // Two Protect cards fill the hand so that only the one attack card can hit.
        Start(Card_Ctrl.Att_Card, Card_Ctrl.Protect, Card_Ctrl.Protect, true, kind);
        GameObject enemy = GameObject.FindGameObjectsWithTag("Emeny").First();
        Component e = enemy.GetComponent(script);
        // Set by reflection because both enemy scripts expose a public Heath field. At 9, one hit
        // leaves 8 and the enemy survives to fight.
        script.GetField("Heath").SetValue(e, 9);
        // The hand is rolled back after the drop.
        Game.Run("drag Card(Clone)#1 " + enemy.name, "wait 1", "click Card_rool_out", "wait 1");
        Assert.Equal(8, script.GetField("Heath").GetValue(e));
        // Player health is reset to 30 and then polled in steps of 0.1 s for up to 100 steps (10 s
        // of game time), until it drops.
        Player.Instace.Heath = 30;
        for (int i = 0; i < 100 && Player.Instace.Heath == 30; i++)
            Game.Run("wait 0.1");
        Assert.True(Player.Instace.Heath < 30);
        No_Errors();
    }

    [Fact]
    public void An_attack_card_on_empty_ground_comes_back_with_the_not_found_sign()
    {
        Start(Card_Ctrl.Att_Card, Card_Ctrl.Flame, Card_Ctrl.Protect);
        Card card = Hand.Cards[0].GetComponent<Card>();
        // The drop target is a ladder spot with no enemy. After 0.1 s the not-found sign must
        // already be up.
        Game.Run("drag Card(Clone)#1 梯子位置1", "wait 0.1");
        Assert.True(Game.Find("No_find") != null);
        Game.Run("wait 1");
        // After a second the card is back: all three are held, the card sits at its stored Pos,
        // the goblin keeps 2 health and no attack icon is left.
        Assert.Equal(3, Hand.Cards.Length);
        Assert.Equal(card.Pos, card.transform.localPosition);
        Assert.Equal(2, Goblin.Heath);
        Assert.False(Game.Find("Att_Icon(Clone)") != null);
        No_Errors();
    }

    [Fact]
    public void Other_cards_take_effect_when_dropped_on_the_field()
    {
        // Health text starts at "3", as the discard test shows, so the healing card makes it "4".
        Start(Card_Ctrl.Add_Heath_Card, Card_Ctrl.Gold_Sword, Card_Ctrl.Protect);
        Game.Run("drag Card(Clone)#1 Player", "wait 1");
        Assert.Equal("4", Heath);
        // Gold_Sword sets attack to 2, and Protect gives three hits without injury plus the shield
        // flag.
        Game.Run("drag Card(Clone)#1 Player", "wait 1", "drag Card(Clone)#1 Player", "wait 1");
        Assert.Equal(2, Game_Manger.game_Manger.Att);
        Assert.Equal(3, Player.Instace.Dont_Injure_num);
        Assert.True(Game_Manger.game_Manger.Now_Dun);
        Assert.Empty(Hand.Cards);
        // Pressing space on an empty hand must not print an exception, which No_Errors checks
        // below.
        Game.Run("key Space 0.1", "wait 1"); // the space key on an empty hand
        // The rest, each added to the folded hand and played as its only card after a long press.
        int before = 0;
        // Each card kind is paired with a check run after it is played. The order matters: Go_next
        // expects the goblin alive before Die_all removes it, Iron_Axe expects attack 3 after
        // Gold_Sword's 2, and Supplement expects four cards in the emptied hand.
        var effects = new (Card_Ctrl kind, Func<bool> done)[]
        {
            (Card_Ctrl.Go_next, () => !GO_Next.Go_next.tizi && Goblin != null),
            (Card_Ctrl.Die_all, () => Goblin == null),
            (Card_Ctrl.Add_Heath_Super, () => Heath == before + 3 + ""),
            (Card_Ctrl.Iron_Axe, () => Game_Manger.game_Manger.Att == 3),
            (Card_Ctrl.Speedup, () => Game_Manger.game_Manger.Speed == 4.5f),
            (Card_Ctrl.TimeLow, () => Time_manger.time_Manger.ShaLou && Game.Find("Timelow_image") != null),
            (Card_Ctrl.Nojurct, () => !Player.Instace.CanInjurd && Game.Find("Nojury_image") != null),
            (Card_Ctrl.Giant_tanks, () => Player.Instace.Is_Tank),
            (Card_Ctrl.Supplement, () => Hand.Cards.Length == 4),
        };
        foreach (var e in effects)
        {
            // Captured per card so Add_Heath_Super is checked as exactly 3 above the health before
            // it.
            before = Player.Instace.Heath;
            Hand.Add_Card(e.kind, true);
            // The 0.6 s press enables dragging on the folded hand, as the roll-out test shows, and
            // then the card is dropped on the player.
            Game.Run("wait 1", "press Card(Clone) 0.6", "drag Card(Clone) Player", "wait 3");
            // The kind name is the failure message, so a failing effect names itself.
            Assert.True(e.done(), e.kind.ToString());
        }
        No_Errors();
    }

    [Fact]
    public void A_card_dropped_on_the_delete_mark_is_discarded()
    {
        Start(Card_Ctrl.Add_Heath_Card, Card_Ctrl.Gold_Sword, Card_Ctrl.Protect);
        // The discarded Add_Heath_Card has no effect: health stays "3".
        Game.Run("drag Card(Clone)#1 Delete_obj", "wait 1");
        Assert.Equal(new[] { "Gold_Sword", "Protect" }, Kinds);
        Assert.Equal("3", Heath);
        No_Errors();
    }

    [Fact]
    public void Dropped_cards_fly_in_and_with_four_held_replace_one_or_are_destroyed()
    {
        // The hand stays folded. Cards fly in from the goblin's object, and after 2 s a fourth is
        // held.
        Start(Card_Ctrl.Add_Heath_Card, Card_Ctrl.Gold_Sword, Card_Ctrl.Protect, false);
        Hand.Add_New_Card(Goblin.gameObject, Card_Ctrl.Speedup);
        Game.Run("wait 2");
        Assert.Equal(new[] { "Add_Heath_Card", "Gold_Sword", "Protect", "Speedup" }, Kinds);
        // A fifth waits above the rolled-out hand; discarding a hand card takes it in.
        Hand.Add_New_Card(Goblin.gameObject, Card_Ctrl.Iron_Axe);
        Game.Run("wait 2");
        // With four held, the fifth waits as Beyond, its name shown in Cards_name.
        Assert.True(Hand.Beyond);
        Assert.Equal("大砍斧", Game.Find("Cards_name").GetComponent<Text>().text);
        // Discarding the second card, Gold_Sword, lets the waiting Iron_Axe join at the end.
        // Beyond clears and the overlay and pack are gone.
        Game.Run("drag Card(Clone)#2 Delete_obj", "wait 2");
        Assert.Equal(new[] { "Add_Heath_Card", "Protect", "Speedup", "Iron_Axe" }, Kinds);
        Assert.False(Hand.Beyond);
        Assert.False(Game.Find("Dont_Move_cards") != null);
        Assert.Null(Game.Find("Go_CardPack(Clone)"));
        // The next one is destroyed with its button; a later drop still comes.
        Hand.Add_New_Card(Goblin.gameObject, Card_Ctrl.TimeLow);
        // The destroy button removes the waiting card; the hand stays at four.
        Game.Run("wait 2", "click Destry_Button", "wait 1.5");
        Assert.Null(Game.Find("Go_CardPack(Clone)"));
        Assert.Equal(4, Hand.Cards.Length);
        // It waits too; playing a hand card takes it in as well.
        Hand.Add_New_Card(Goblin.gameObject, Card_Ctrl.TimeLow);
        // Playing the first card, Add_Heath_Card, frees the place the waiting TimeLow fills.
        Game.Run("wait 2", "drag Card(Clone)#1 Player", "wait 2");
        Assert.Equal(new[] { "Protect", "Speedup", "Iron_Axe", "TimeLow" }, Kinds);
        No_Errors();
    }

    [Fact]
    public void The_hand_rolls_out_and_back_and_a_tap_shows_a_card()
    {
        Start(Card_Ctrl.Att_Card, Card_Ctrl.Flame, Card_Ctrl.Protect, false);
        // DragUI is disabled while the hand is folded.
        Assert.False(Hand.Cards[0].GetComponent<DragUI>().enabled);
        // A long press allows dragging while the hand is folded.
        Game.Run("press Card(Clone)#3 1");
        Assert.True(Hand.Cards[2].GetComponent<DragUI>().enabled);
        // Rolling out zooms the camera to 7.5, hides Move_UI and enables dragging on all cards.
        Game.Run("click Card_rool_out", "wait 1");
        Assert.Equal(7.5f, Camera.main.orthographicSize);
        Assert.Null(Game.Find("Move_UI"));
        Assert.All(Hand.Cards, c => Assert.True(c.GetComponent<DragUI>().enabled));
        // The fanned-out positions are recorded so the space key's roll-out can be compared with
        // the button's.
        Vector3[] fanned = Hand.Cards.Select(c => c.transform.localPosition).ToArray();
        // A tap shows the card's name and scales the detail panel to about 0.4291 (3 decimals). A
        // second tap scales it back to 0.
        Game.Run("click Card(Clone)#1", "wait 1");
        Assert.Equal("攻击卡", Game.Find("Card_Name").GetComponent<Text>().text);
        Assert.Equal(0.4291f, Game.Find("Card_Mess").transform.localScale.x, 3);
        Game.Run("click Card(Clone)#1", "wait 1");
        Assert.Equal(0, Game.Find("Card_Mess").transform.localScale.x);
        // Rolling back restores camera size 6 and Move_UI, disables dragging and leaves the scene
        // clock at 1.
        Game.Run("click Card_rool_out", "wait 1");
        Assert.Equal(6f, Camera.main.orthographicSize);
        Assert.NotNull(Game.Find("Move_UI"));
        Assert.All(Hand.Cards, c => Assert.False(c.GetComponent<DragUI>().enabled));
        Assert.Equal(1f, Time_manger.time_Manger.ScanceTime.localTimeScale);
        // The space key rolls the hand out as the button does; held again it does nothing.
        Game.Run("key Space 0.1", "wait 1", "key Space 0.1", "wait 1");
        // The first space press rolls the hand out and the second changes nothing, so both
        // positions and zoom match the button.
        Assert.Equal(fanned, Hand.Cards.Select(c => c.transform.localPosition));
        Assert.Equal(7.5f, Camera.main.orthographicSize);
        No_Errors();
    }

    [Fact]
    public void Nojurct_ends_its_slow_time_with_its_80_seconds()
    {
        Start(Card_Ctrl.Nojurct, Card_Ctrl.Protect, Card_Ctrl.Protect);
        // Nojurct halves the scene clock to 0.5. After 80 s injury is possible again and the clock
        // is back at 1.
        Game.Run("drag Card(Clone)#1 Player", "wait 1", "click Card_rool_out", "wait 1");
        Assert.Equal(0.5f, Time_manger.time_Manger.ScanceTime.localTimeScale);
        Game.Run("wait 80");
        Assert.True(Player.Instace.CanInjurd);
        Assert.Equal(1f, Time_manger.time_Manger.ScanceTime.localTimeScale);
        No_Errors();
    }
}
