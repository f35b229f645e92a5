using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// B8 to B10: the hand, playing cards (DragUI), card drops; in scene 1 from its first level.
public class CardTests
{
    static StringWriter log;
    static Card_Manger Hand => Card_Manger.Instance;
    static string[] Kinds => Hand.Cards.Select(c => c.GetComponent<Card>().card_Catrl.ToString()).ToArray();

    // Scene 1 with the starting cards that scene 0 saved (Init_Cards), its goblin up, and the
    // hand rolled out.
    static void Start(Card_Ctrl card1, Card_Ctrl card2, Card_Ctrl card3, bool roll_Out = true)
    {
        Game.Start();
        log = new StringWriter();
        Console.SetOut(log);
        GameObject[] kept = Battle.Kept();
        Save.Instance.Save_Data_Init_card(new Init_Card_Save { card1 = card1, card2 = card2, card3 = card3 });
        foreach (GameObject g in kept)
            UnityEngine.Object.DontDestroyOnLoad(g);
        SceneManager.LoadNow(1);
        Host.Wait(2);
        if (roll_Out)
            Game.Run("click Card_rool_out", "wait 1");
    }

    static Normal_Enemy Goblin => Game.Find("哥布林(Clone)")?.GetComponent<Normal_Enemy>();
    static string Heath => Game.Find("Heath").GetComponent<Text>().text;

    static void No_Errors() => Assert.DoesNotContain("Exception:", log.ToString());

    [Fact]
    public void Attack_cards_hit_the_enemy_under_their_icon_and_leave_the_hand()
    {
        Start(Card_Ctrl.Att_Card, Card_Ctrl.Flame, Card_Ctrl.Protect);
        Game.Run("drag Card(Clone)#1 哥布林(Clone)", "wait 1");
        Assert.Equal(1, Goblin.Heath);
        Assert.Equal(new[] { "Flame", "Protect" }, Kinds);
        Assert.Equal(1, Total.total.Card_num);
        // Flame's icon hits all around it: the goblin's last point.
        Game.Run("drag Card(Clone)#1 哥布林(Clone)", "wait 1");
        Assert.Null(Goblin);
        Assert.Equal(new[] { "Protect" }, Kinds);
        No_Errors();
    }

    [Fact]
    public void An_attack_card_on_empty_ground_comes_back_with_the_not_found_sign()
    {
        Start(Card_Ctrl.Att_Card, Card_Ctrl.Flame, Card_Ctrl.Protect);
        Card card = Hand.Cards[0].GetComponent<Card>();
        Game.Run("drag Card(Clone)#1 梯子位置1", "wait 0.1");
        Assert.True(Game.Find("No_find") != null);
        Game.Run("wait 1");
        Assert.Equal(3, Hand.Cards.Length);
        Assert.Equal(card.Pos, card.transform.localPosition);
        Assert.Equal(2, Goblin.Heath);
        Assert.False(Game.Find("Att_Icon(Clone)") != null);
        No_Errors();
    }

    [Fact]
    public void Other_cards_take_effect_when_dropped_on_the_field()
    {
        Start(Card_Ctrl.Add_Heath_Card, Card_Ctrl.Gold_Sword, Card_Ctrl.Protect);
        Game.Run("drag Card(Clone)#1 Player", "wait 1");
        Assert.Equal("4", Heath);
        Game.Run("drag Card(Clone)#1 Player", "wait 1", "drag Card(Clone)#1 Player", "wait 1");
        Assert.Equal(2, Game_Manger.game_Manger.Att);
        Assert.Equal(3, Player.Instace.Dont_Injure_num);
        Assert.True(Game_Manger.game_Manger.Now_Dun);
        Assert.Empty(Hand.Cards);
        // The rest, each added to the folded hand and played as its only card after a long press.
        int before = 0;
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
            before = Player.Instace.Heath;
            Hand.Add_Card(e.kind, true);
            Game.Run("wait 1", "press Card(Clone) 0.6", "drag Card(Clone) Player", "wait 3");
            Assert.True(e.done(), e.kind.ToString());
        }
        No_Errors();
    }

    [Fact]
    public void A_card_dropped_on_the_delete_mark_is_discarded()
    {
        Start(Card_Ctrl.Add_Heath_Card, Card_Ctrl.Gold_Sword, Card_Ctrl.Protect);
        Game.Run("drag Card(Clone)#1 Delete_obj", "wait 1");
        Assert.Equal(new[] { "Gold_Sword", "Protect" }, Kinds);
        Assert.Equal("3", Heath);
        No_Errors();
    }

    [Fact]
    public void Dropped_cards_fly_in_and_with_four_held_replace_one_or_are_destroyed()
    {
        Start(Card_Ctrl.Add_Heath_Card, Card_Ctrl.Gold_Sword, Card_Ctrl.Protect, false);
        Hand.Add_New_Card(Goblin.gameObject, Card_Ctrl.Speedup);
        Game.Run("wait 2");
        Assert.Equal(new[] { "Add_Heath_Card", "Gold_Sword", "Protect", "Speedup" }, Kinds);
        // A fifth waits above the rolled-out hand; discarding a hand card takes it in.
        Hand.Add_New_Card(Goblin.gameObject, Card_Ctrl.Iron_Axe);
        Game.Run("wait 2");
        Assert.True(Hand.Beyond);
        Assert.Equal("大砍斧", Game.Find("Cards_name").GetComponent<Text>().text);
        Game.Run("drag Card(Clone)#2 Delete_obj", "wait 2");
        Assert.Equal(new[] { "Add_Heath_Card", "Protect", "Speedup", "Iron_Axe" }, Kinds);
        Assert.False(Hand.Beyond);
        Assert.False(Game.Find("Dont_Move_cards") != null);
        Assert.Null(Game.Find("Go_CardPack(Clone)"));
        // The next one is destroyed with its button; a later drop still comes.
        Hand.Add_New_Card(Goblin.gameObject, Card_Ctrl.TimeLow);
        Game.Run("wait 2", "click Destry_Button", "wait 1.5");
        Assert.Null(Game.Find("Go_CardPack(Clone)"));
        Assert.Equal(4, Hand.Cards.Length);
        // It waits too; playing a hand card takes it in as well.
        Hand.Add_New_Card(Goblin.gameObject, Card_Ctrl.TimeLow);
        Game.Run("wait 2", "drag Card(Clone)#1 Player", "wait 2");
        Assert.Equal(new[] { "Protect", "Speedup", "Iron_Axe", "TimeLow" }, Kinds);
        No_Errors();
    }

    [Fact]
    public void The_hand_rolls_out_and_back_and_a_tap_shows_a_card()
    {
        Start(Card_Ctrl.Att_Card, Card_Ctrl.Flame, Card_Ctrl.Protect, false);
        Assert.False(Hand.Cards[0].GetComponent<DragUI>().enabled);
        // A long press allows dragging while the hand is folded.
        Game.Run("press Card(Clone)#3 1");
        Assert.True(Hand.Cards[2].GetComponent<DragUI>().enabled);
        Game.Run("click Card_rool_out", "wait 1");
        Assert.Equal(7.5f, Camera.main.orthographicSize);
        Assert.Null(Game.Find("Move_UI"));
        Assert.All(Hand.Cards, c => Assert.True(c.GetComponent<DragUI>().enabled));
        Game.Run("click Card(Clone)#1", "wait 1");
        Assert.Equal("攻击卡", Game.Find("Card_Name").GetComponent<Text>().text);
        Assert.Equal(0.4291f, Game.Find("Card_Mess").transform.localScale.x, 3);
        Game.Run("click Card(Clone)#1", "wait 1");
        Assert.Equal(0, Game.Find("Card_Mess").transform.localScale.x);
        Game.Run("click Card_rool_out", "wait 1");
        Assert.Equal(6f, Camera.main.orthographicSize);
        Assert.NotNull(Game.Find("Move_UI"));
        Assert.All(Hand.Cards, c => Assert.False(c.GetComponent<DragUI>().enabled));
        Assert.Equal(1f, Time_manger.time_Manger.ScanceTime.localTimeScale);
        No_Errors();
    }
}
