/*
 * Checks that Save gives first-run defaults in an empty folder and that values written to that
 * folder come back in a second Save component. NewSave resets the engine, points
 * persistentDataPath at the folder and adds Save to a new GameObject. The test also reads the
 * name's file to check that the name is not stored as plain text.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Each value in its own encrypted file; first-run defaults.
public class SaveTests
{
    static Save NewSave(string folder)
    {
        // Reused on the same folder after writing, so the reloaded values must come from the files
        // written there.
        Engine.Reset();
        Application.persistentDataPath = folder;
        Directory.CreateDirectory(folder);
        GameObject g = new GameObject("Save");
        return g.AddComponent<Save>();
    }

    [Fact]
    public void First_run_defaults_then_each_value_round_trips_encrypted()
    {
        string folder = Game.NewSaveFolder();
        Save save = NewSave(folder);

        List<Cards_Type> cards = save.load();
        Assert.Single(cards);
        Assert.Equal(Card_Ctrl.Att_Card, cards[0].card_type);
        Init_Card_Save init = save.load_Data_init();
        Assert.Equal(Card_Ctrl.Noon, init.card1);
        Assert.Equal("0", save.load_Data_Gold());
        Assert.Equal("0", save.load_Data_Max());
        Assert.Equal("1", save.load_Data_Music());
        Assert.Equal("0", save.load_Data_ADTime());

        cards.Add(new Cards_Type { card_type = Card_Ctrl.Flame, locking = false });
        save.Save_Data(cards);
        save.Save_Data_Gold(250);
        save.Save_Data_Max(77);
        save.Save_Data_Music(0);
        save.Save_Data_Name("骑士");
        save.Save_Data_AdDay();
        save.Save_Data_Init_card(new Init_Card_Save { card1 = Card_Ctrl.Flame, card2 = Card_Ctrl.Noon, card3 = Card_Ctrl.Att_Card });

        // The name goes to SaveData_N.dat, and its raw text must not contain the name.
        Assert.DoesNotContain("骑士", File.ReadAllText(Path.Combine(folder, "SaveData_N.dat")));
        save = NewSave(folder);
        // The added card keeps its place after the default Att_Card.
        Assert.Equal(new[] { Card_Ctrl.Att_Card, Card_Ctrl.Flame }, save.load().ConvertAll(c => c.card_type));
        Assert.Equal("250", save.load_Data_Gold());
        Assert.Equal("77", save.load_Data_Max());
        Assert.Equal("0", save.load_Data_Music());
        Assert.Equal("骑士", save.load_Data_Name());
        // The ad day is stored as today's day of the year, e.g. "45" on 14 February.
        Assert.Equal(System.DateTime.Now.DayOfYear.ToString(), save.load_Data_ADTime());
        Assert.Equal(Card_Ctrl.Flame, save.load_Data_init().card1);
        Assert.Equal(Card_Ctrl.Att_Card, save.load_Data_init().card3);
    }
}
