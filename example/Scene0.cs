// Scene 0, the main city (castle hub), built in code as the Unity scene would hold it.
using System.Collections.Generic;
using Chronos;
using UnityEngine;
using UnityEngine.UI;

public static class Scene0
{
    /// <summary>
    /// Host.Start registers this as builder 0. Each part is switched on as soon as it is wired, so
    /// the order below is the order in which they wake.
    /// </summary>
    public static void Build()
    {
        // Kept across scenes: the save, the run state and the music; Scane_Mess and AD start the ad SDK.
        GameObject[] kept = Battle.Kept();
        // Kept returns both objects active, in this order.
        GameObject dontDie = kept[0], dontDieMusic = kept[1];
        // AD goes on Dont_Die after Kept has already switched it on.
        Make.Add<AD>(dontDie);

        // Clocks and camera are activated at once. The half-height is 5, not the fights' 6, and
        // the MainCamera tag lets Logo reach the camera through Camera.main.
        Battle.Clocks().gameObject.SetActive(true);
        Battle.Camera(5).gameObject.SetActive(true);

        // Awake with its Images before the shop's Buying is added (its field initializer reads it).
        GameObject cm = Make.Obj("Card_Manger");
        Make.Add<Card_Manger>(cm, c =>
        {
            c.IsMainCtiy = true;
            c.Cards = new GameObject[0];
            c.Card_type_list = new List<string>();
            c.Images = Make.Sprites("卡牌", 15);
            // The roll button is a child of cm, so it wakes with it.
            c.Card_rool_out = Make.Button("Card_rool_out", cm.transform);
        });
        cm.SetActive(true);

        // The city: walls, the talk zones, the leaderboard and start zones, the townsfolk.
        GameObject city = Make.Obj("City");
        Transform ct = city.transform;
        // Four solid boxes on the "Wall" layer frame the area between x ±8.5 and y ±4.5; the
        // player's Walls mask refers to this layer.
        Make.Sprite2D("Wall_L", ct, -8.5f, 0, 1, 10, layer: "Wall");
        Make.Sprite2D("Wall_R", ct, 8.5f, 0, 1, 10, layer: "Wall");
        Make.Sprite2D("Wall_U", ct, 0, 4.5f, 18, 1, layer: "Wall");
        Make.Sprite2D("Wall_D", ct, 0, -4.5f, 18, 1, layer: "Wall");
        // Two talk zones at y 2, x -5 and 5. Each is a 2 by 2 trigger tagged "MainCtiy", with a
        // glow handed to Ctrl_Image.
        foreach ((string name, float x) in new[] { ("国王", -5f), ("城堡骑士", 5f) })
        {
            GameObject z = Make.Sprite2D(name, ct, x, 2, 2, 2, true, "MainCtiy");
            SpriteRenderer glow = Glow(name + "_光", z.transform);
            Make.Add<Ctrl_Image>(z, c => c.x = glow);
        }
        // Two untagged trigger zones at y -2.5. Each has a hint above and an arrow to the left,
        // collapsed to zero height and zero width respectively, and given to ranking as one-item
        // arrays.
        foreach ((string name, float x) in new[] { ("排行榜", -5f), ("开始", 5f) })
        {
            GameObject z = Make.Sprite2D(name, ct, x, -2.5f, 2, 2, true);
            GameObject up = Make.Sprite2D(name + "_提示", z.transform, 0, 1.2f);
            up.transform.localScale = new Vector3(1, 0, 1);
            GameObject left = Make.Sprite2D(name + "_箭头", z.transform, -1.2f, 0);
            left.transform.localScale = new Vector3(0, 1, 1);
            Make.Add<ranking>(z, r => { r.ups = new[] { up }; r.lefts = new[] { left }; });
        }
        // Four waypoints under all_pos; Figure and Knight are both given this same parent.
        GameObject points = Make.Obj("all_pos", ct);
        foreach ((float x, float y) in new[] { (-3f, 0f), (3f, 0f), (0f, -2f), (0f, 1.5f) })
            Make.Obj("pos", points.transform, x, y);
        GameObject figure = Npc("Figure", ct, -2, 0);
        // Npc makes the glow first, so child 0 is the glow's SpriteRenderer. Adding a child
        // earlier in Npc would change which sprite this gets.
        Make.Add<Figure>(figure, f => { f.all_pos = points; f.sprite = figure.transform.GetChild(0).GetComponent<SpriteRenderer>(); });
        GameObject knight = Npc("Knight", ct, 0, 3);
        // The bubble is added after Npc, so it is child 1 and child 0 stays the glow. Its zero x
        // scale keeps it collapsed.
        GameObject bubble = Make.Obj("Knight_Take", knight.transform, 0, 1.2f);
        bubble.transform.localScale = new Vector3(0, 0.0189f, 1);
        Text bubbleText = Make.Text("Knight_Text", bubble.transform);
        // small_Take is made before Knight so that Knight can be given it.
        small_Take smallTake = Make.Add<small_Take>(knight, s => { s.Take = bubble; s.text = bubbleText; });
        Make.Add<Knight>(knight, k => { k.all_pos = points; k.smalltake = smallTake; k.samell_Take = bubble; k.sprite = knight.transform.GetChild(0).GetComponent<SpriteRenderer>(); });
        // The city wakes as one tree, after every child is wired.
        city.SetActive(true);

        // A 1 by 1 solid body at the origin, tagged and layered "Player".
        GameObject player = Make.Sprite2D("Player", null, 0, 0, 1, 1, false, "Player", "Player");
        Animator anim = Make.Add<Animator>(player);
        // Only Att_Set_False is added; the city player has no sword part and no Hits.
        anim.AddEvent("Att", 0.3f, "Att_Set_False");
        GameObject dun = Make.Sprite2D("Dun", player.transform, 0.3f, 0);
        dun.SetActive(false);
        GameObject weapon = Make.Sprite2D("Weaspon", player.transform, 0.321f, -0.068f);
        Player ps = Make.Add<Player>(player, p =>
        {
            p.Player_Anim = anim;
            p.Dun = dun;
            p.Weaspon = weapon;
            p.weaspon_rand = weapon.GetComponent<SpriteRenderer>();
            p.Weaspons = Make.Sprites("武器", 3);
            p.layer = Battle.Walls;
        });
        Make.Add<Player_main_Ctiy>(player);
        // The Timeline is kept for Game_Manger below.
        Timeline timeline = Battle.Clocked(player, "Player");
        player.SetActive(true);

        GameObject canvas = Make.Canvas();
        Transform c = canvas.transform;
        // Here View_manger sits on the canvas itself, with isMainCtiy set; the fights give it a
        // root of its own.
        View_manger vm = Make.Add<View_manger>(canvas, v => { v.isMainCtiy = true; v.Player_gameobj = player; v.stop_sprite = Make.Sprites("暂停", 2); v.music_sprite = Make.Sprites("音乐", 2); v.Main_Ctiy_Sprites = Make.Sprites("主城", 4); });
        Make.Add<TimeOut>(canvas);

        // The controls, shown when the logo ends.
        GameObject hud = Make.Obj("HUD", c);
        // Hidden at first; All_Views lists it.
        hud.SetActive(false);
        Transform h = hud.transform;
        Joystick joy = Make.Add<Joystick>(Make.Image("Joy", h, -700, -350).gameObject);
        vm.Att_button = Make.Button("Att_button", h, 750, -350);
        vm.Move_button = Make.Button("Move_button", h, 600, -420);
        // The move button's fill starts empty.
        Make.Image("Move_fill", vm.Move_button.transform).fillAmount = 0;
        vm.Main_button = Make.Button("Main_button", h, -850, 450);
        vm.Stop_Button = Make.Button("Stop_Button", h, 850, 450);
        vm.Music_button = Make.Button("Music_button", h, 700, 450);
        vm.zt = Make.Image("zt", vm.Music_button.transform).gameObject;
        Text gold = Make.Text("Gold", h, "", -500, 450);
        // Gold_View sits on the text's own object and points at that text.
        Make.Add<Gold_View>(gold.gameObject, g => g.text = gold);
        Button redPacket = Make.Button("RedPacket", h, -850, 300);
        // A persistent listener calls Ads_Show on the Ads component added to the button itself, so
        // a click on RedPacket reaches it.
        redPacket.onClick.AddPersistentListener(Make.Add<Ads>(redPacket.gameObject), "Ads_Show");
        vm.Joy = joy.gameObject;
        vm.Att = vm.Att_button.gameObject;
        vm.Move_Supper = vm.Move_button.gameObject;
        // All_Views holds only the HUD.
        vm.All_Views = new[] { hud };

        vm.ZTPanel = Make.Image("ZTPanel", c).gameObject;
        vm.Counit_button = Make.Button("Counit_button", vm.ZTPanel.transform);
        // The pause and exit panels start hidden.
        vm.ZTPanel.SetActive(false);
        vm.Exit_Panel = Make.Image("Exit_Panel", c).gameObject;
        Make.Text("Exit_Text", vm.Exit_Panel.transform, "确定要退出吗？");
        vm.Exit_Yes = Make.Button("Exit_Yes", vm.Exit_Panel.transform, -100, -100);
        vm.Exit_No = Make.Button("Exit_No", vm.Exit_Panel.transform, 100, -100);
        vm.Exit_Panel.SetActive(false);

        // Card detail panel, the deck with the collection slots and the starting cards.
        GameObject messPanel = Panel("Card_Mess", c, 0, 0, 0);
        Transform mp = messPanel.transform;
        GameObject paizu = Panel("Paizu", c, 0, -840, 1);
        // Paizu_Ctrl is made before the detail panel, the starting cards and the prompts, all of
        // which take it.
        Paizu_Ctrl paizuCtrl = Make.Add<Paizu_Ctrl>(paizu, p => p.close = Make.Button("Paizu_close", paizu.transform, 800, 300));
        Make.Add<Card_Mess_Ctrl>(messPanel, m =>
        {
            m.Cards_Image = Make.Image("Mess_Image", mp, -150, 0);
            m.Card_Name = Make.Text("Mess_Name", mp, "", 150, 100);
            m.Card_mess = Make.Text("Mess_Text", mp, "", 150, 0);
            m.Bootm = Make.Text("Mess_Bootm", mp, "", 150, -100);
            m.colse = Make.Button("Mess_close", mp, 300, 200);
            m.Join = Make.Button("Join", mp, 150, -200);
            m.paizu_Ctrl = paizuCtrl;
        });
        GameObject[] slots = new GameObject[15];
        for (int i = 0; i < slots.Length; i++)
        {
            // Five columns 350 apart and three rows 250 apart. Slot 7 sits at x -700 + 2 × 350 =
            // 0, y 250 − 1 × 250 = 0; slot 14 sits at (700, -250).
            GameObject s = slots[i] = Make.Obj("Slot" + i, paizu.transform, -700 + i % 5 * 350, 250 - i / 5 * 250);
            Transform st = s.transform;
            // Make.Add runs the lambda at once, so i is this slot's own index.
            Make.Add<Cards_Static>(s, cs =>
            {
                // Every slot starts locked, with its seal image and its button hidden.
                cs.Lock = true;
                cs.wenhao = Make.Image("Slot" + i + "_wenhao", st).gameObject;
                cs.image = Make.Image("Slot" + i + "_Image", st);
                cs.cardName = Make.Text("Slot" + i + "_Name", st, "", 0, -80);
                cs.Fengccun = Make.Image("Slot" + i + "_Fengccun", st).gameObject;
                cs.Fengccun.SetActive(false);
                cs.Do_button = Make.Button("Slot" + i + "_Do", st);
                cs.Do_button.gameObject.SetActive(false);
            });
        }
        // The name prompt starts hidden; Cards_Main_manger on Paizu receives it along with the
        // slots.
        GameObject creatName = Make.Image("Creat_Name", c).gameObject;
        creatName.SetActive(false);
        Make.Add<Cards_Main_manger>(paizu, m => { m.Cards_Panel = slots; m.Creat_Name = creatName; });
        GameObject nameInput = Make.Image("Name_Input", creatName.transform).gameObject;
        // New_Save is given both kept objects.
        Make.Add<New_Save>(creatName, n =>
        {
            n.take = Make.Text("Creat_Take", creatName.transform, "", 0, 150);
            n.put_Text = Make.Text("Name_Text", nameInput.transform);
            n.queding = Make.Button("queding", creatName.transform, 0, -150);
            n.Dont_Die = dontDie;
            n.Dont_Die_Music = dontDieMusic;
        });

        // Starting-card panel, closed at scale 0. Its buttons sit below at x -300, 0 and 300, and
        // the cards above them at the same x.
        GameObject init = Panel("Init_Cards", c, 0, 0, 0);
        Transform it = init.transform;
        Init_Cards initCards = Make.Add<Init_Cards>(init, n =>
        {
            n.add_button = Make.Button("Add1", it, -300, -200);
            n.AddBUtton2 = Make.Button("Add2", it, 0, -200);
            n.AddButton3 = Make.Button("Add3", it, 300, -200);
            n.close = Make.Button("Init_close", it, 450, 300);
            n.paizuctrl = paizuCtrl;
            n.card1 = Starting("card1", it, -300);
            n.card2 = Starting("card2", it, 0);
            n.card3 = Starting("card3", it, 300);
        });

        // Start panel (slides in from the left) and the fade to the battle.
        GameObject startPanel = Panel("Start_Panel", c, -1960, 0, 1);
        Transform sp = startPanel.transform;
        GameObject guodu = Make.Image("Guodu_Image", c).gameObject;
        // The fade image starts clear and hidden.
        guodu.GetComponent<Image>().color = Color.clear;
        guodu.SetActive(false);
        Make.Add<Start_Panel>(startPanel, s =>
        {
            s.Close_button = Make.Button("Start_Close", sp, 300, 300);
            s.Initial = Make.Button("Initial", sp, 0, 0);
            s.Start_Game = Make.Button("Start_Game", sp, 0, -200);
            s.Teaching = Make.Button("Teaching", sp, 0, 200);
            s.init_card = initCards;
            s.Dont_Die = dontDie;
            s.Dont_Die_Music = dontDieMusic;
            s.Guodu_Image = guodu;
        });
        vm.Start_Panel = startPanel;

        // Leaderboard: 30 rows of rank, name and score.
        GameObject rankPanel = Panel("Ranking_Panel", c, 1340, 0, 1);
        Transform rp = rankPanel.transform;
        GameObject[] rows = new GameObject[30];
        for (int i = 0; i < rows.Length; i++)
        {
            // Rows are 28 apart from y 400: row 0 at 400, row 29 at -412.
            rows[i] = Make.Obj("Row" + i, rp, 0, 400 - i * 28);
            // Rank, name and score texts sit at x -200, 0 and 200 in each row.
            Make.Text("排名" + i, rows[i].transform, "", -200);
            Make.Text("名字" + i, rows[i].transform);
            Make.Text("分数" + i, rows[i].transform, "", 200);
        }
        Make.Add<RankingManger>(rankPanel, r =>
        {
            r.Canv = canvas;
            // RankList and Panel are the same object.
            r.RankList = rankPanel;
            r.Panel = rankPanel;
            r.games = rows;
            r.MyName = Make.Text("MyName", rp, "", -200, -450);
            r.Mysoce = Make.Text("Mysoce", rp, "", 0, -450);
            r.MyRand = Make.Text("MyRand", rp, "", 200, -450);
            r.off = Make.Button("Rank_off", rp, 300, 480);
        });
        vm.Ranking_Panel = rankPanel;

        // The talk panel with its two prompts, and the shop it opens.
        GameObject takePanel = Panel("Take_Panel", c, 0, -300, 0);
        Transform tp = takePanel.transform;
        // The ids "Story" and "Deck" keep the two prompts' object names apart.
        Take_Story story = Prompt("故事提示", tp, paizuCtrl, "Story");
        Take_Story deck = Prompt("骑士卡组", tp, paizuCtrl, "Deck");
        // The shop is created before Take, which opens it through Buy_cards_Panel.
        GameObject shop = Panel("Buy_Card", c, 0, 0, 0);
        Make.Add<Take>(takePanel, t =>
        {
            t.image_ = Make.Image("Take_Image", tp, -600, 0);
            t.Name = Make.Text("Take_Name", tp, "", -400, 80);
            t.Mess = Make.Text("Mess", tp, "", 0, 0);
            t.ALL_Close = Make.Button("ALL_Close", tp, 700, 100);
            // Close_Imaghe lies at ALL_Close's position.
            t.Close_Imaghe = Make.Image("Close_Imaghe", tp, 700, 100).gameObject;
            t.Close_button = Make.Button("Take_Close", tp, 600, -80).gameObject;
            t.Close_button.SetActive(false);
            t.Buy_card = Make.Button("Buy_card", tp, 600, 0);
            t.Buy_cards_Panel = shop;
            // Both prompts are listed, but only the story prompt's yes and no buttons become
            // Button1 and Button2.
            t.shoeTake_s = new[] { story.gameObject, deck.gameObject };
            t.Button1 = story.Yes_button;
            t.Button2 = story.No_button;
        });
        vm.Take_Panel = takePanel;

        GameObject find = Panel("Find_Game", c, 0, 0, 0);
        Transform ft = find.transform;
        Make.Add<Cheak_This>(find, ch =>
        {
            ch.Close_Button = Make.Button("Find_Close", ft, 500, 300);
            ch.Nor_mal_button = Make.Button("Nor_mal_button", ft, -300, 300);
            ch.Rare_button = Make.Button("Rare_button", ft, 0, 300);
            ch.Epic_button = Make.Button("Epic_button", ft, 300, 300);
            ch.Start_panelk = Tab("Start_panelk", ft, "选择卡包查看");
            ch.Nor_mal_Panel = Tab("Nor_mal_Panel", ft, "普通卡包: 普通90% 稀有7% 史诗3%");
            ch.Rate_Panel = Tab("Rate_Panel", ft, "稀有卡包: 稀有80% 普通14% 史诗6%");
            ch.Epic_Panel = Tab("Epic_Panel", ft, "史诗卡包: 史诗80% 稀有14% 普通6%");
            // Only the first tab starts visible.
            ch.Nor_mal_Panel.SetActive(false);
            ch.Rate_Panel.SetActive(false);
            ch.Epic_Panel.SetActive(false);
        });
        GameObject adPanel = Panel("AD_Get_Gold", c, 0, 0, 0);
        Make.Add<AD_Get_Gold>(adPanel, a =>
        {
            a.text = Make.Text("AD_Text", adPanel.transform);
            a.Yes_Button = Make.Button("AD_Yes", adPanel.transform, -100, -100);
            a.No_Button = Make.Button("AD_No", adPanel.transform, 100, -100);
        });

        // The pack reveal: two spinning card faces, the result texts and the duplicate notice.
        GameObject reveal = Make.Image("Buying", c).gameObject;
        // The reveal is scaled to zero; Card1 and Card2 overlap at its centre.
        reveal.transform.localScale = Vector3.zero;
        Transform rt = reveal.transform;
        GameObject card1 = Make.Image("Card1", rt).gameObject;
        GameObject card2 = Make.Image("Card2", rt).gameObject;
        GameObject quality = Make.Image("Quality_Image", rt, 0, 300).gameObject;
        GameObject messss = Make.Image("messss", rt, -400, 0).gameObject;
        // messss is collapsed to zero width.
        messss.transform.localScale = new Vector3(0, 1, 1);
        GameObject re = Make.Obj("Re", rt, 0, -300);
        re.SetActive(false);
        // The ZZ image under Card1 is shared: Buy_Card gets the same one.
        Image zz = Make.Image("ZZ_Card_Image", card1.transform);
        // Buying is made before Buy_Card, which holds a reference to it.
        Buying buying = Make.Add<Buying>(reveal, b =>
        {
            b.Card1 = card1;
            b.Card2 = card2;
            b.ZZ_Card_Image = zz;
            b.texe1 = Make.Text("texe1", card1.transform, "", 0, 100);
            b.text2 = Make.Text("text2", card2.transform, "", 0, 100);
            b.Card_Mess_Text_Name = Make.Text("Buying_Name", messss.transform, "", 0, 50);
            b.Card_Mess_Cointain = Make.Text("Buying_Mess", messss.transform, "", 0, -50);
            b.Quality_Image = quality;
            b.Quality_Text = Make.Text("Quality_Text", quality.transform).gameObject;
            b.messss = messss;
            b.Re_Image = Make.Image("Re_Image", re.transform).gameObject;
            b.Re_Text = Make.Text("Re_Text", re.transform).gameObject;
            b.Re_Add_Gold = Make.Image("Re_Add_Gold", re.transform, 0, -60).gameObject;
            b.Close_Button = Make.Button("Buying_Close", rt, 700, -400);
            b.Close_Button.gameObject.SetActive(false);
            b.Nor_Colord = Color.black;
            b.bai = Color.white;
            b.Bule = Color.blue;
            b.zi = new Color(0.6f, 0.2f, 0.8f);
            b.jianbian = Color.yellow;
        });
        // Hidden after its text was made inside it.
        quality.SetActive(false);

        Transform bt = shop.transform;
        // Respeor starts hidden, with its text inside.
        GameObject respeor = Make.Obj("Respeor", bt, 0, -250);
        respeor.SetActive(false);
        Make.Add<Buy_Card>(shop, b =>
        {
            b.Buy = Make.Button("Buy", bt, 0, -350);
            b.Close = Make.Button("Buy_Close", bt, 600, 350);
            b.Right = Make.Button("Right", bt, 400, 0);
            b.Left = Make.Button("Left", bt, -400, 0);
            b.Find = Make.Button("Find", bt, 600, -350);
            b.ViodeAD = Make.Button("ViodeAD", bt, -600, -350);
            b.NoNoNo = Make.Text("NoNoNo", bt, "", 0, -420);
            b.Card_Type = Make.Text("Card_Type", bt, "普通卡包", 0, 250);
            b.Card_Typeimage = Make.Image("Card_Typeimage", bt);
            // Three price texts at x -300, 0 and 300.
            b.Gold1 = Make.Text("Gold1", bt, "300", -300, -250);
            b.Gold2 = Make.Text("Gold2", bt, "100", 0, -250);
            b.Gold3 = Make.Text("Gold3", bt, "600", 300, -250);
            b.Nor_color = Color.white;
            b.Rare_color = Color.blue;
            b.Epic_Color = new Color(0.6f, 0.2f, 0.8f);
            b.Respeor = respeor;
            b.Re_Add_Text = Make.Text("Re_Add_Text", respeor.transform);
            b.Quilly_image = Make.Image("Quilly_image", bt, 0, 150);
            b.Quilly_Text = Make.Text("Quilly_Text", b.Quilly_image.transform);
            b.Find_Game = find;
            b.Get_Ad_Totast = adPanel;
            b.ZZ_Card_Image = zz;
            b.buying = buying;
            // Card_Ture and Card_Back are Buying's Card1 and Card2.
            b.Card_Ture = card1;
            b.Card_Back = card2;
        });

        // The logo, over everything until it has played.
        GameObject logo = Make.Image("Logo", c).gameObject;
        Make.Add<Logo>(logo, l =>
        {
            l.BackGround = logo.GetComponent<Image>();
            l.loagoImage = Make.Text("Logo_Text", logo.transform, "Logo");
            // One new material is shared: the same instance is set on the text and kept as
            // l.material.
            l.loagoImage.material = new Material("Logo");
            l.ALone = Make.Text("ALone", logo.transform, "ALone", 0, -100);
            l.Core = Make.Text("Core", logo.transform, "Core", 0, -150);
            // Camera.main finds the camera activated above.
            l.camera = Camera.main;
            l.material = l.loagoImage.material;
        });
        // Everything under the canvas wakes here at once, after all wiring.
        canvas.SetActive(true);

        GameObject gm = Make.Obj("Game_Manger");
        // Only speed 3 and empty card lists are set; no backdrops or end panel, unlike
        // Battle.Game_Manger.
        Make.Add<Game_Manger>(gm, g =>
        {
            g.joystick = joy;
            g.Player = player;
            g.Player_scritp = ps;
            g.Player_TimeLine = timeline;
            g.Speed = 3;
            g.Card_all_list = new List<string>();
            g.Nor_card_list = new List<Card_Ctrl>();
            g.RareList = new List<Card_Ctrl>();
            g.Epic_list = new List<Card_Ctrl>();
        });
        gm.SetActive(true);
    }

    // A panel (an Image) at a local position and uniform scale (0 = closed by scaling).
    static GameObject Panel(string name, Transform parent, float x, float y, float scale)
    {
        GameObject g = Make.Image(name, parent, x, y).gameObject;
        // The scale applies to all three axes.
        g.transform.localScale = new Vector3(scale, scale, scale);
        return g;
    }

    // A highlight sprite, clear until the player comes near.
    static SpriteRenderer Glow(string name, Transform parent)
    {
        SpriteRenderer s = Make.Sprite2D(name, parent, 0, 0).GetComponent<SpriteRenderer>();
        // Alpha 0 makes the glow invisible while the sprite stays in place.
        s.color = new Color(1, 1, 1, 0);
        return s;
    }

    // A townsperson: a sprite with its highlight and a trigger around it for "near".
    static GameObject Npc(string name, Transform parent, float x, float y)
    {
        // A 2.5 by 2.5 trigger. The Glow call must stay first, since Figure and Knight take child
        // 0 as the glow.
        GameObject g = Make.Sprite2D(name, parent, x, y, 2.5f, 2.5f, true);
        Glow(name + "_光", g.transform);
        Make.Add<Animator>(g);
        return g;
    }

    static Card_SSet Starting(string name, Transform parent, float x)
    {
        // A hidden starting card with texts 100 above and 100 below.
        GameObject g = Make.Image(name, parent, x, 0).gameObject;
        g.SetActive(false);
        return Make.Add<Card_SSet>(g, s => { s.text = Make.Text(name + "_text", g.transform, "", 0, 100); s.text2 = Make.Text(name + "_text2", g.transform, "", 0, -100); });
    }

    static GameObject Tab(string name, Transform parent, string text)
    {
        GameObject g = Make.Image(name, parent).gameObject;
        // The tab's text is a child of the tab image.
        Make.Text(name + "_Text", g.transform, text);
        return g;
    }

    // A yes/no prompt of the talk panel (Take_Story), hidden until asked.
    static Take_Story Prompt(string name, Transform parent, Paizu_Ctrl paizu, string id)
    {
        // Make.Obj with a parent switches the object on, so it is hidden after wiring.
        GameObject g = Make.Obj(name, parent, 0, 0);
        Transform t = g.transform;
        Take_Story s = Make.Add<Take_Story>(g, p =>
        {
            p.tile_Text = Make.Text(id + "_tile", t, "", 0, 60);
            p.Yes = Make.Text(id + "_Yes_Text", t, "是", -150, -60);
            p.No = Make.Text(id + "_No_Text", t, "否", 150, -60);
            p.xian = Make.Text(id + "_xian", t, "", -150, -80);
            p.xian2 = Make.Text(id + "_xian2", t, "", 150, -80);
            p.Yes_button = Make.Button(id + "_Yes", t, -150, -60);
            p.No_button = Make.Button(id + "_No", t, 150, -60);
            p.paiz_Ctrl = paizu;
            // Both the deck controller and its object are passed in.
            p.kazu = paizu.gameObject;
        });
        g.SetActive(false);
        return s;
    }
}
