using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The tutorial (scene 2), from a new player's accepted name to the return to scene 0 and the
// best score on the leaderboard.
public class TutorialTests
{
    static string Said => Game.Find("doTake")?.GetComponent<Text>().text;

    [Fact]
    public void A_new_player_is_taught_to_fight_and_play_cards_then_goes_back_to_the_city()
    {
        // A new player's name accepted in scene 0 (New_Save) leads into scene 2.
        string name = "新骑士" + Guid.NewGuid().ToString("N").Substring(0, 6);
        City.Start();
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Game.Run("wait 1", $"type Name_Text {name}", "click queding", "wait 0.6");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        Game.Run("wait 1");
        Assert.StartsWith("Hi,你好!", Said);
        Assert.Null(Game.Find("Att_button"));
        Game.Run("wait 14");
        Assert.Null(Said);
        Assert.NotNull(Game.Find("gebulin"));
        // The goblin is beaten with the sword; the player takes no damage.
        Game.Run("key D 1.3", "key J 3");
        Assert.Null(Game.Find("gebulin"));
        Assert.Equal(3, Player.Instace.Heath);
        Game.Run("wait 7");
        Assert.NotNull(Game.Find("Zhizhen"));
        Assert.Equal(new[] { Card_Ctrl.Add_Heath_Card, Card_Ctrl.Att_Card },
            Array.ConvertAll(Card_Manger.Instance.Cards, c => c.GetComponent<Card>().card_Catrl));
        // The hand opened, a card tapped, the attack card played on the second goblin.
        Game.Run("click Card_rool_out", "wait 5");
        Assert.Equal("单击这个卡片 可以查看他的信息", Said);
        Assert.NotNull(Game.Find("ZHizhen2"));
        Game.Run("click Card(Clone)#2", "wait 9");
        Assert.Equal("攻击卡", Game.Find("Card_Name").GetComponent<Text>().text);
        Assert.NotNull(Game.Find("zz3"));
        Game.Run("drag Card(Clone)#2 Gebulin2l", "wait 7");
        Assert.Null(Game.Find("Gebulin2l"));
        Assert.Equal("点击这里回归正常的战斗吧！", Said);
        // The hand closed: the end panel and the closing talk, then scene 0.
        Game.Run("click Card_rool_out", "wait 6");
        Assert.Equal("22", Game.Find("Score").GetComponent<Text>().text);
        Assert.Equal("当你每次战斗完之后", Said);
        Game.Run("wait 30");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(new[] { Card_Ctrl.Att_Card, Card_Ctrl.Add_Heath_Card }, Save.Instance.load().ConvertAll(c => c.card_type));
        Assert.Equal("22", Save.Instance.load_Data_Max());
        Assert.Contains("\"score\":22", Game.Rank(name, 22));
        Assert.DoesNotContain("Exception:", log.ToString());
    }
}
