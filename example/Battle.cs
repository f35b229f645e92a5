// The parts that the battle (scene 1) and the tutorial (scene 2) share, built as their Unity scenes
// hold them: the objects scene 0 keeps (Dont_Die), the camera, the two clocks, the player, the HUD
// (View_manger), the hand with its prefabs (Card_Manger), the end panel (Draw_card_Manger) and
// Game_Manger. Each function returns its root(s) inactive and wired; the scene activates them.
using System.Linq;
using Chronos;
using UnityEngine;
using UnityEngine.UI;

// What a clip animates besides its events: a part (a hitbox) shown during the clip's hit frames.
public class Clip_Part : MonoBehaviour
{
    /// <summary>
    /// The object that the two methods below show and hide. Hits sets it and hides it first, so the
    /// part starts off.
    /// </summary>
    public GameObject Part;
    /// <summary>
    /// Runs when an animation event named Part_On fires on this object. Hits and Player add these
    /// events, and the event text must match the method name exactly.
    /// </summary>
    void Part_On() { Part.SetActive(true); }
    void Part_Off() { Part.SetActive(false); }
}

/// <summary>
/// Builders shared by the fight scenes; Scene0 also uses Kept, Clocks, Camera, Clocked and Walls.
/// Roots made without a parent stay inactive, because Make.Obj only switches on parented objects.
/// Parts under the canvas are active themselves but stay off until the canvas is activated.
/// </summary>
public static class Battle
{
    /// <summary>
    /// LayerMask.GetMask rebuilds the mask on each read. It is a bit set of the named layers, not a
    /// layer index, and both scenes hand it to Player.layer.
    /// </summary>
    public static int Walls => LayerMask.GetMask("Wall");
    /// <summary>
    /// A single mask with both layers' bits set. The names must match the project's layer names as
    /// written, the same "Emeny" that Hand's Boom_Ctrl mask uses.
    /// </summary>
    public static int Bodies => LayerMask.GetMask("Player", "Emeny");

    // Scene 0's Dont_Die (Save, Scane_Mess) and Dont_Die_Music (Music_Ctrl), awake.
    public static GameObject[] Kept()
    {
        // Made with no parent, so it is inactive: Save and Scane_Mess are added to it and the
        // object is only switched on below.
        GameObject die = Make.Obj("Dont_Die");
        Make.Add<Save>(die);
        Make.Add<Scane_Mess>(die);
        GameObject music = Make.Obj("Dont_Die_Music");
        // Looping background source, set to play on awake and also marked as playing.
        AudioSource bgm = Make.Add<AudioSource>(music, a => { a.clip = new AudioClip("城堡"); a.loop = true; a.playOnAwake = true; a.isPlaying = true; });
        // Effects source on a child named Audio. The child is active itself but stays off with its
        // inactive parent until the music object is activated.
        AudioSource fx = Make.Add<AudioSource>(Make.Obj("Audio", music.transform));
        // 0 拉姆, 1 击杀, 2 界面消失, 3 发现敌人, 4 游戏结束 (Music_Ctrl.Player_Music)
        string[] clips = { "拉姆", "击杀", "界面消失", "发现敌人", "游戏结束" };
        // Music_Ctrl gets the looping source, the effects source and one clip per name in the
        // order of clips. A name's index in clips is therefore the index Music_Ctrl uses.
        Make.Add<Music_Ctrl>(music, m => { m.audioSource = bgm; m.Audio = fx; m.audios = clips.Select(n => new AudioClip(n)).ToArray(); });
        // Dont_Die is activated before Dont_Die_Music, so Save and Scane_Mess come on before
        // Music_Ctrl.
        die.SetActive(true);
        music.SetActive(true);
        // Callers index the result: [0] is Dont_Die and [1] is Dont_Die_Music, which is how Scene0
        // reads them.
        return new[] { die, music };
    }

    // What every fight scene holds: the canvas, the camera, the clocks, the end panel, the player
    // (at x, on the floor), the HUD and the hand.
    public static (GameObject, Camera, Time_manger, Draw_card_Manger, Player, View_manger, Card_Manger) Fight(float x)
    {
        // The canvas comes first because the end panel, the timers, the HUD and the hand are all
        // parented to it.
        GameObject canvas = Make.Canvas();
        // Orthographic half-height of 6 world units; Scene0's city camera uses 5.
        Camera camera = Camera(6);
        Time_manger time = Clocks();
        // Total sits on the clock object, so it is switched on together with the clocks.
        Make.Add<Total>(time.gameObject);
        // Built before the player because Player stores this panel's object as End_Pael.
        Draw_card_Manger end = End_Panel(canvas.transform);
        // y -0.5 puts the player on the floor at the given x.
        Player player = Player(x, -0.5f, canvas.transform, end.gameObject);
        // Hud hands back its Move_UI container, which only Hand needs, so the hand is built last.
        View_manger view = Hud(canvas.transform, player.gameObject, out GameObject move_UI);
        return (canvas, camera, time, end, player, view, Hand(canvas.transform, camera, move_UI));
    }

    /// <summary>
    /// The key ties the Timeline to the GlobalClock with the same key from Clocks, "Scance" or
    /// "Player".
    /// </summary>
    public static Timeline Clocked(GameObject g, string key) => Make.Add<Timeline>(g, t => t.globalClockKey = key);

    // A clip's hit frames: the part shows from on to off seconds after the parameter fires.
    public static void Hits(GameObject g, string param, GameObject part, float on, float off)
    {
        // Hidden first so the part is only seen between the two events.
        part.SetActive(false);
        // The Clip_Part goes on g, the animated object whose events call Part_On and Part_Off;
        // part itself is only toggled.
        Make.Add<Clip_Part>(g, c => c.Part = part);
        // For Player's Att clip, on at 0.05 and off at 0.25 shows the sword for 0.2 seconds.
        g.GetComponent<Animator>().AddEvent(param, on, "Part_On");
        g.GetComponent<Animator>().AddEvent(param, off, "Part_Off");
    }

    public static Camera Camera(float size)
    {
        // Named and tagged MainCamera so that Camera.main finds it, which Host.ScreenPoint and
        // Scene0's Logo rely on.
        GameObject g = Make.Obj("Main Camera", null, 0, 0, "MainCamera");
        // z -10 keeps the camera in front of the sprites, which Make places at z 0.
        g.transform.position = new Vector3(0, 0, -10);
        Camera c = Make.Add<Camera>(g, c => c.orthographicSize = size);
        Make.Add<Camera_Ctrl>(g);
        return c;
    }

    // Time_manger with the scene's and the player's GlobalClock.
    public static Time_manger Clocks()
    {
        // A root with no parent, so it starts inactive: Scene0 activates it, while Fight returns
        // it switched off.
        GameObject g = Make.Obj("Time_manger");
        // Each clock is found by its key: "Scance" for the scene, "Player" for the Timelines that
        // Clocked gives that key.
        GlobalClock scance = Make.Add<GlobalClock>(Make.Obj("ScanceTime", g.transform), c => c.key = "Scance");
        GlobalClock player = Make.Add<GlobalClock>(Make.Obj("PlayerTime", g.transform), c => c.key = "Player");
        // Time_manger only receives references to the two child clocks.
        return Make.Add<Time_manger>(g, t => { t.ScanceTime = scance; t.PlayerTime = player; });
    }

    // The knight: body, sword hitbox (shown during the Att and DunAtt clips), shield, and the card
    // timers' HUD under the canvas.
    public static Player Player(float x, float y, Transform canvas, GameObject end_Panel)
    {
        // A solid 0.6 by 1 box, tagged and layered "Player".
        GameObject g = Make.Sprite2D("Player", null, x, y, 0.6f, 1f, false, "Player", "Player");
        Animator anim = Make.Add<Animator>(g);
        // The player runs on the "Player" clock; Game_Manger later reads this Timeline with
        // GetComponent.
        Clocked(g, "Player");
        GameObject weaspon = Make.Sprite2D("Weaspon", g.transform, 0.321f, -0.068f);
        // A plain object with no sprite under the weapon; its 0.9 by 1.6 trigger box is the hit
        // area.
        GameObject sword = Make.Obj("Sword", weaspon.transform, 0.3f, 0.07f);
        Make.Add<BoxCollider2D>(sword, b => { b.size = new Vector2(0.9f, 1.6f); b.isTrigger = true; });
        Make.Add<Sword>(sword);
        // Adds the only Clip_Part on g, with Part set to the sword, plus the Att on and off
        // events.
        Hits(g, "Att", sword, 0.05f, 0.25f);
        // Att_Set_False at 0.3 comes after the sword is hidden at 0.25.
        anim.AddEvent("Att", 0.3f, "Att_Set_False");
        // The DunAtt events reuse the Clip_Part from Hits, so the DunAtt clip shows the same sword
        // over the same 0.05 to 0.25 window.
        anim.AddEvent("DunAtt", 0.05f, "Part_On");
        anim.AddEvent("DunAtt", 0.25f, "Part_Off");
        anim.AddEvent("DunAtt", 0.3f, "DunAtt_Set_False");
        // The shield starts hidden.
        GameObject dun = Make.Sprite2D("Dun", g.transform, 0.3f, 0);
        dun.SetActive(false);
        // Each timer image sits on the canvas at y 380; only x differs.
        GameObject Timer(string name, float px) => Make.Image(name, canvas, px, 380).gameObject;
        // Three timers 150 apart, at x -600, -450 and -300.
        GameObject tank = Timer("Tanke_image", -600), low = Timer("Timelow_image", -450), nojury = Timer("Nojury_image", -300);
        // Player is added while g is still inactive, so all its fields are set before it wakes.
        Make.Add<Player>(g, p =>
        {
            p.Player_Anim = anim;
            p.weaspon_rand = weaspon.GetComponent<SpriteRenderer>();
            // Make.Sprites names these Weaspon0 to Weaspon2.
            p.Weaspons = Make.Sprites("Weaspon", 3);
            p.Dun = dun;
            p.Weaspon = weaspon;
            // layer gets the Walls mask, a bit set, not a layer number.
            p.layer = Walls;
            p.End_Pael = end_Panel;
            p.Tanke_image = tank;
            // Each timer text is a child of its image, so hiding the image hides the text too.
            p.TankeTime = Make.Text("TankeTime", tank.transform);
            p.Timelow_image = low;
            p.Timelow_text = Make.Text("Timelow_text", low.transform);
            p.Nojury_image = nojury;
            p.Nojury_Time = Make.Text("Nojury_Time", nojury.transform);
        });
        // Canvas children come out of Make.Obj active, so the timers are hidden here, after Player
        // has its references.
        tank.SetActive(false);
        low.SetActive(false);
        nojury.SetActive(false);
        // Returns the same component that Make.Add created.
        return g.GetComponent<Player>();
    }

    // The HUD: health, level, the move controls (Move_UI), pause, music, the exit prompt.
    public static View_manger Hud(Transform canvas, GameObject player, out GameObject move_UI)
    {
        // Health text starts at "3", top left next to the portrait.
        Text heath = Make.Text("Heath", canvas, "3", -800, 480);
        Image touxiang = Make.Image("touxiang", canvas, -900, 480);
        GameObject levle_Ui = Make.Image("Levle_Ui", canvas, 0, 480).gameObject;
        // Level text starts at "1", inside Levle_Ui.
        Text level = Make.Text("Level", levle_Ui.transform, "1");
        // Holds the joystick, attack and move buttons, so hiding Move_UI hides all three. Hand
        // receives it through the out parameter.
        move_UI = Make.Obj("Move_UI", canvas);
        GameObject joy = Make.Image("Joy", move_UI.transform, -700, -350).gameObject;
        Make.Add<Joystick>(joy);
        Button att = Make.Button("Att_button", move_UI.transform, 780, -350);
        Button move = Make.Button("Move_button", move_UI.transform, 620, -430);
        // The cooldown image over the move button starts empty.
        Make.Image("Move_cd", move.transform).fillAmount = 0;
        Button main = Make.Button("Main_button", canvas, 880, 480);
        Button stop = Make.Button("Stop_Button", canvas, 760, 480);
        Button music = Make.Button("Music_button", canvas, 640, 480);
        GameObject zt = Make.Image("zt", music.transform).gameObject;
        // Pause panel with its continue button.
        GameObject ztPanel = Make.Image("ZTPanel", canvas).gameObject;
        Button counit = Make.Button("Counit_button", ztPanel.transform);
        GameObject exit = Make.Image("Exit_Panel", canvas).gameObject;
        Button yes = Make.Button("Exit_Yes", exit.transform, -150, -100);
        Button no = Make.Button("Exit_No", exit.transform, 150, -100);
        GameObject add = Make.Image("Add_Heath_UI", canvas, -800, 400).gameObject;
        Make.Add<Amend_false>(add);
        // A single event on an empty parameter name, one second in, calls End_false, which
        // Amend_false on the same object receives.
        Make.Add<Animator>(add).AddEvent("", 1f, "End_false");
        // These three start hidden; everything else under the canvas stays on.
        ztPanel.SetActive(false);
        exit.SetActive(false);
        add.SetActive(false);
        // View_manger gets its own root outside the canvas, so it stays inactive until the scene
        // switches it on.
        GameObject g = Make.Obj("View_manger");
        return Make.Add<View_manger>(g, v =>
        {
            v.Att_button = att;
            v.Move_button = move;
            v.Player_gameobj = player;
            v.Heath = heath;
            v.Main_button = main;
            v.Stop_Button = stop;
            v.Music_button = music;
            // Two sprites each: stop0 and stop1, music0 and music1.
            v.stop_sprite = Make.Sprites("stop", 2);
            v.music_sprite = Make.Sprites("music", 2);
            v.ZTPanel = ztPanel;
            v.Counit_button = counit;
            v.zt = zt;
            v.Exit_Panel = exit;
            v.Exit_Yes = yes;
            v.Exit_No = no;
            v.touxiang = touxiang;
            v.Level = level;
            v.Levle_Ui = levle_Ui;
            v.Add_Heath_UI = add;
            v.Joy = joy;
            // Att and Move_Supper are the objects of the attack and move buttons above.
            v.Att = att.gameObject;
            v.Move_Supper = move.gameObject;
        });
    }

    // The hand: Card_Manger with its 15 card sprites, the card and card-pack prefabs, the three
    // card icons (Att_Card, Att_Super, Flame), the card details panel and the hand button.
    public static Card_Manger Hand(Transform canvas, Camera camera, GameObject move_UI)
    {
        // card0 to card14, the sprites Card_Manger keeps as Images.
        Sprite[] images = Make.Sprites("card", 15);
        // An icon's Att clip: it sticks to the enemy, hits it (damage) or the area around (Flame's
        // Boom_Ctrl, damage 0), then hides.
        GameObject Icon(string name, int damage)
        {
            // An unparented root, inactive until Prefab below.
            GameObject i = Make.Sprite2D(name, null, 0, 0);
            // A trigger circle of radius 0.5.
            Make.Add<CircleCollider2D>(i, c => { c.radius = 0.5f; c.isTrigger = true; });
            Make.Sprite2D("Icon_mark", i.transform, 0, 0);
            // Add_Boold sits one unit above the icon and starts hidden; Icon_Find receives it.
            GameObject add = Make.Sprite2D("Add_Boold", i.transform, 0, 1);
            add.SetActive(false);
            Animator anim = Make.Add<Animator>(i);
            // Every icon's Att clip runs Set_Parse at 0.1 and Anim_False at 0.5; only the event at
            // 0.3 depends on damage.
            anim.AddEvent("Att", 0.1f, "Set_Parse");
            // Any damage above zero takes the direct hit: Att_Icon passes 1 and Super_Icon passes
            // 3. Zero, as for Flame_Icon, or less takes the else branch.
            if (damage > 0)
                anim.AddEvent("Att", 0.3f, "Injuer_This", arg: damage);
            else
            {
                // Boom_Ctrl targets the "Emeny" layer only.
                Make.Add<Boom_Ctrl>(i, b => b.targetLayer = LayerMask.GetMask("Emeny"));
                anim.AddEvent("Att", 0.3f, "BoomDO");
            }
            anim.AddEvent("Att", 0.5f, "Anim_False");
            Make.Add<Icon_Find>(i, f => f.Add_Boold = add);
            // Prefab marks the object and switches it on, so it is switched off again on the next
            // step.
            Make.Prefab(i);
            i.SetActive(false);
            return i;
        }
        // Index 0 is Att, 1 is Super, 2 is Flame. The same array goes to the card prefab and to
        // Card_Manger.
        GameObject[] icons = { Icon("Att_Icon", 1), Icon("Super_Icon", 3), Icon("Flame_Icon", 0) };

        // The card prefab, unparented and inactive until Prefab.
        GameObject card = Make.Obj("Card");
        Make.Add<Image>(card);
        Make.Image("Card_light", card.transform);
        // Two empty title texts, 60 above and 60 below the centre.
        Text tile = Make.Text("Tile_text", card.transform, "", 0, 60), tile2 = Make.Text("Tile_text2", card.transform, "", 0, -60);
        // The card carries both a Button and a ButtonExtension; Card keeps the first as
        // Card_Button and the second as Card_button.
        Button button = Make.Add<Button>(card);
        ButtonExtension press = Make.Add<ButtonExtension>(card);
        DragUI drag = Make.Add<DragUI>(card, d => d.enabled = false);
        Make.Add<Card>(card, c => { c.dragUI = drag; c.Card_button = press; c.Card_Button = button; c.Tile_text = tile; c.Tile_text2 = tile2; c.Card_icons = icons; });
        Make.Prefab(card);

        // The card-pack prefab: the back image is on the root and the face is a child.
        GameObject pack = Make.Obj("Go_CardPack");
        Image back = Make.Add<Image>(pack);
        Image face = Make.Image("Card_image", pack.transform);
        GameObject panel = Make.Image("New_Panel", pack.transform, 0, -200).gameObject;
        // New_Panel starts at zero width, collapsed until it is scaled up.
        panel.transform.localScale = new Vector3(0, 1, 1);
        Make.Add<Go_CardPack>(pack, p =>
        {
            p.Card_image = face;
            p.Image_Back = back;
            p.mingc = Make.Text("mingc", face.transform, "", 0, 60);
            p.nr = Make.Text("nr", face.transform, "", 0, -60);
            p.New_Panel = panel;
            p.Cards_name = Make.Text("Cards_name", panel.transform);
            p.Cards_Mess = Make.Text("Cards_Mess", panel.transform, "", 0, -40);
            p.Destry_Button = Make.Button("Destry_Button", panel.transform, 0, -100);
        });
        Make.Prefab(pack);

        // Detail panel at (500, 100), scaled to zero so it is invisible until it grows.
        GameObject mess = Make.Image("Card_Mess", canvas, 500, 100).gameObject;
        mess.transform.localScale = Vector3.zero;
        Card_Mess card_Mess = Make.Add<Card_Mess>(mess, m =>
        {
            m.Cards_Image = Make.Image("Cards_Image", mess.transform, -200, 0);
            m.Card_Name = Make.Text("Card_Name", mess.transform, "", 100, 100);
            m.Card_mess = Make.Text("Card_mess_text", mess.transform, "", 100, 0);
            m.Bootm = Make.Text("Bootm", mess.transform, "", 100, -100);
        });
        Button roll = Make.Button("Card_rool_out", canvas, 860, -200);
        // The roll button's icon and the delete target both start fully transparent (alpha 0).
        Make.Image("Card_rool_icon", roll.transform).color = new Color(1, 1, 1, 0);
        Image delete = Make.Image("Delete_obj", canvas, -250, -480);
        delete.color = new Color(1, 1, 1, 0);
        // Dont_Move_cards starts hidden.
        GameObject dont_Move = Make.Obj("Dont_Move_cards", canvas);
        dont_Move.SetActive(false);
        GameObject no_find = Make.Image("No_find", canvas, 0, 200).gameObject;
        Make.Add<Set_Anim_False>(no_find);
        // Same one-second event pattern as Add_Heath_UI: it calls Set_False, which Set_Anim_False
        // receives.
        Make.Add<Animator>(no_find).AddEvent("", 1f, "Set_False");
        no_find.SetActive(false);
        // Card222 is an empty object on the canvas, handed to Card_Manger.
        GameObject card222 = Make.Obj("Card222", canvas);
        // Parented to the canvas, so it is active itself and wakes with the canvas.
        GameObject g = Make.Obj("Card_Manger", canvas);
        return Make.Add<Card_Manger>(g, m =>
        {
            // The hand starts empty: no card types and no cards.
            m.Card_type_list = new System.Collections.Generic.List<string>();
            m.Cards = new GameObject[0];
            m.Card_icon = icons;
            m.Card_rool_out = roll;
            m.camera = camera;
            m.Move_UI = move_UI;
            m.New_Card = pack;
            m.Delete_obj = delete;
            m.Card_Mess_game = mess;
            m.Dont_Move_cards = dont_Move;
            m.Card_Perfet = card;
            m.Card222 = card222;
            m.No_find = no_find;
            m.Images = images;
        });
    }

    // The end panel off screen to the left: pointer sweep, progress, score, the drawn card or gold,
    // Restart, Ad_Contiune and Exit.
    public static Draw_card_Manger End_Panel(Transform canvas)
    {
        // An image at x -2500 on the canvas; it is active itself and off with the canvas.
        GameObject g = Make.Image("End_Panel", canvas, -2500, 0).gameObject;
        Transform t = g.transform;
        GameObject progress = Make.Image("progress", t, -445, -150).gameObject;
        // The progress bar starts at zero width; the pointer starts just above it at the same x,
        // -445.
        progress.transform.localScale = new Vector3(0, 1, 1);
        GameObject ad_End = Make.Image("ADEnd", t, 0, -400).gameObject;
        GameObject qua = Make.Image("Qua_image", t, 300, 100).gameObject;
        GameObject repeat = Make.Image("Repeat_Panel", t, 300, -50).gameObject;
        // NewMax is not stored on the panel. Game_Manger finds it by this name as a direct child,
        // so both the name and its place must stay.
        GameObject newMax = Make.Image("NewMax", t, 0, 300).gameObject;
        GameObject zz = Make.Image("ZZ_Card", t, 300, 200).gameObject;
        // The lambda's d is the component being wired; the outer d receives the same instance.
        Draw_card_Manger d = Make.Add<Draw_card_Manger>(g, d =>
        {
            d.Pointer = Make.Image("Pointer", t, -445, -120).gameObject;
            d.Speed = 500;
            d.progress = progress;
            d.Text_percentage = Make.Text("Text_percentage", t, "", 0, -200);
            d.Score = Make.Text("Score", t, "", 0, 200);
            d.jinbi = Make.Sprite("jinbi");
            d.Restart = Make.Button("Restart", t, -300, -300);
            d.Ad_Contiune = Make.Button("Ad_Contiune", t, 0, -300);
            d.Exit = Make.Button("Exit", t, 300, -300);
            d.Nor_color = Color.white;
            d.Rare_color = Color.blue;
            d.Epic_color = Color.yellow;
            d.Card_quality = Make.Text("Card_quality", qua.transform);
            d.ADEnd = ad_End;
            d.gold_text = Make.Text("gold_text", t, "", 300, 0);
            // Qua_image is the Image that Make.Image put on qua.
            d.Qua_image = qua.GetComponent<Image>();
            d.Repeat_Panel = repeat;
            d.Repeat_text = Make.Text("Repeat_text", repeat.transform);
            d.ZZ_Card = zz;
            d.Card = Make.Image("Card_back", t, 300, 200);
        });
        // These four start hidden. The pointer, texts, buttons, ZZ_Card and card back stay on.
        foreach (GameObject o in new[] { ad_End, qua, repeat, newMax })
            o.SetActive(false);
        return d;
    }

    // Game_Manger: speeds, level, backdrops (Scance), the end panel's card and best-score parts.
    public static Game_Manger Game_Manger(Player player, Joystick joystick, Draw_card_Manger end, GameObject[] scance)
    {
        // Unparented, so it stays inactive. Fight does not build it; the scene calls this with its
        // backdrops.
        GameObject g = Make.Obj("Game_Manger");
        return Make.Add<Game_Manger>(g, m =>
        {
            m.joystick = joystick;
            m.Card_all_list = new System.Collections.Generic.List<string>();
            m.Nor_card_list = new System.Collections.Generic.List<Card_Ctrl>();
            m.RareList = new System.Collections.Generic.List<Card_Ctrl>();
            m.Epic_list = new System.Collections.Generic.List<Card_Ctrl>();
            m.Player = player.gameObject;
            m.Player_scritp = player;
            // Reads the Timeline that Battle.Player added through Clocked.
            m.Player_TimeLine = player.GetComponent<Timeline>();
            // Speeds 3, 8, 1.5 and 4, and level 1, are the starting values.
            m.Speed = 3;
            m.Add_Speed = 8;
            m.Low_Speed = 1.5f;
            m.Low_add_Speed = 4;
            m.Now_Level = 1;
            m.Scance = scance;
            // Scan starts on the first backdrop, so scance must hold at least one entry or this
            // throws IndexOutOfRangeException.
            m.Scan = scance[0];
            m.End_Panel = end.gameObject;
            // Transform.Find looks only among direct children, by the name End_Panel gave.
            m.NewMax = end.transform.Find("NewMax").gameObject;
            m.sprite = Make.Sprite("card_back");
            // ZZ_Card's own Image, added by Make.Image.
            m.ZZcard = end.ZZ_Card.GetComponent<Image>();
            // Both fields point at the end panel's single gold Text.
            m.gold_text = end.gold_text;
            m.Add_text_game = end.gold_text;
        });
    }
}
