// Scene 1, the battle tower, built in code as the Unity scene would hold it. The arena's floor is
// x -5.2..5.2, y -2.8..2.1 (Find_Scance's bounds), walled on the "Wall" layer; the camera (size
// 6) sees it whole. The shared parts (player, HUD, hand, end panel, managers) come from Battle.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scene1
{
    /// <summary>
    /// Every object is built first, and the roots are switched on together in the final loop. The
    /// prefab templates, the hazards held in device, the knight and the level text are not in that
    /// list.
    /// </summary>
    public static void Build()
    {
        var (canvas, camera, time, end, player, view, hand) = Battle.Fight(0);
        // Backdrop gives full alpha only to set 0, so sets 1 and 2 start transparent. Game_Manger
        // receives all three sets in this order.
        GameObject[] scance = { Backdrop(0), Backdrop(1), Backdrop(2) };
        Game_Manger game = Battle.Game_Manger(player, view.Joy.GetComponent<Joystick>(), end, scance);
        GameObject walls = Walls();

        // Each Points call takes flat x, y pairs and makes one child per pair. The four mage stops
        // sit at (±3.5, 1.5) and (±3.5, -2), inside the floor.
        GameObject mage_Pos = Points("法师移动位置", -3.5f, 1.5f, 3.5f, 1.5f, -3.5f, -2, 3.5f, -2);
        GameObject ladder_Pos = Points("梯子位置", -4.5f, -2.2f, 4.5f, -2.2f, -4.5f, 1.5f, 4.5f, 1.5f);
        // These are eight spots for Ctrl_Creat.Posfu, with child i at pair i; for example, Posfu6
        // stands at (0, 1.5).
        GameObject posfu = Points("Posfu", -4, 1.2f, 4, 1.2f, -4, -2, 4, -2, -2, 0.8f, 2, 0.8f, 0, 1.5f, -1.5f, -2.2f);
        // Both marker sets lie off the floor, three at y -5 and three at y 5, each set at x -3, 0
        // and 3.
        GameObject z = Points("堕落骑士正向", -3, -5, 0, -5, 3, -5), f = Points("堕落骑士反向", -3, 5, 0, 5, 3, 5);

        // The ladder starts invisible in two ways: alpha 0 and a y scale of 0.
        GameObject ladder = Make.Sprite2D("梯子", null, 0, 10, 0.8f, 1.2f, true);
        ladder.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        ladder.transform.localScale = new Vector3(1, 0, 1);
        // GO_Next gets the four ladder positions in the children's index order.
        Make.Add<GO_Next>(ladder, g => g.trs = Children(ladder_Pos));

        // One Over prefab with Time_Des is shared by 哥布林, 野牛, 幽灵 and 盾兵 through their Over field.
        GameObject over = Make.Sprite2D("Over", null, 0, 0);
        Make.Add<Time_Des>(over);
        Make.Prefab(over);
        GameObject fire = Make.Sprite2D("火球", null, 0, 0);
        // The fireball's trigger radius is 0.25, while Fire_Move gets a separate radius of 0.1
        // together with targetLayer Battle.Walls. The prefab goes to the 法师 as Fire.
        Make.Add<CircleCollider2D>(fire, c => { c.radius = 0.25f; c.isTrigger = true; });
        Make.Add<Fire_Move>(fire, m => { m.speed = 5; m.timeline = Battle.Clocked(fire, "Scance"); m.targetLayer = Battle.Walls; m.radius = 0.1f; });
        Make.Prefab(fire);
        // These six enemy prefabs, in this order, become Ctrl_Creat.Emenys. Only 哥布林, 骷髅 and 盾兵
        // pass true and so get Enemy's shared weapon wiring.
        GameObject[] emenys =
        {
            Enemy<Normal_Enemy>("哥布林", true, (e, g) => { e.At = 1; e.Heath = 2; e.speed = 1.5f; e.Over = over; }),
            Enemy<Emeny_Ctrl>("骷髅", true, (e, g) => { e.At = 1; e.Heath = 3; e.speed = 1.5f; }),
            Enemy<Cow>("野牛", false, (e, g) => { e.At = 1; e.Heath = 3; e.speed = 1.5f; e.Over = over; e.boxcoll = g.GetComponent<BoxCollider2D>(); }),
            Enemy<Emeny_Ghost>("幽灵", false, (e, g) =>
            {
                e.At = 1; e.Heath = 2; e.speed = 1; e.Over = over;
                // The 幽灵 adds its own hitbox, 2 by 1.6 and centred on the body. It gets neither
                // the Hits timing nor the CanMove_emeny event that the weapon flag would add.
                Weapon(g, 0, 2, 1.6f);
            }),
            Enemy<mage_Enemy>("法师", false, (e, g) =>
            {
                e.At = 1; e.Heath = 2; e.speed = 2; e.Fire = fire;
                // Creat_pos is a child at (0.5, 0.2), and the Att clip calls Creat_Fire at time
                // 0.4.
                e.Creat_pos = Make.Obj("Creat_pos", g.transform, 0.5f, 0.2f).transform;
                g.GetComponent<Animator>().AddEvent("Att", 0.4f, "Creat_Fire");
            }),
            Enemy<Dun_Enemy>("盾兵", true, (e, g) =>
            {
                e.At = 1; e.Heath = 3; e.speed = 1.2f; e.Over = over;
                e.Dun = Make.Sprite2D("Dun", g.transform, 0.4f, 0);
                // The three bar images all sit at height 0.8 above the body's origin, and the
                // three shield pieces sit at 1.
                e.back = Make.Image("back", g.transform, 0, 0.8f);
                e.boold = Make.Image("boold", g.transform, 0, 0.8f);
                e.boold_huanchong = Make.Image("boold_huanchong", g.transform, 0, 0.8f);
                e.dun = new[] { Make.Image("dun0", g.transform, 0, 1), Make.Image("dun1", g.transform, 0, 1), Make.Image("dun2", g.transform, 0, 1) };
                // Because wire runs after Enemy's own setup, this Att clip carries both
                // CanMove_emeny and Can_Trun_Set_True at 0.8.
                g.GetComponent<Animator>().AddEvent("Att", 0.8f, "Can_Trun_Set_True");
            }),
        };

        // This second projectile prefab is like the fireball but has a 0.3 trigger, speed 4 and
        // the huoqiu component. The flame emitters receive it as Huoyan.
        GameObject flame = Make.Sprite2D("火焰", null, 0, 0);
        Make.Add<CircleCollider2D>(flame, c => { c.radius = 0.3f; c.isTrigger = true; });
        Make.Add<huoqiu>(flame, m => { m.speed = 4; m.timeline = Battle.Clocked(flame, "Scance"); m.targetLayer = Battle.Walls; m.radius = 0.1f; });
        Make.Prefab(flame);
        // Slots 0 to 4 hold the spikes and slots 5 to 8 the flame emitters; the two loops below
        // fill every slot.
        GameObject[] device = new GameObject[9];
        // These are flat x, y pairs: spike i stands at (spike_Pos[2i], spike_Pos[2i+1]), so 地刺2 is
        // at (0, 1).
        float[] spike_Pos = { -3, -1.5f, 3, -1.5f, 0, 1, -2, -2.3f, 2, -2.3f };
        for (int i = 0; i < 5; i++)
        {
            GameObject d = device[i] = Hazard("地刺" + i, spike_Pos[i * 2], spike_Pos[i * 2 + 1]);
            // Each spike targets Battle.Bodies within radius 0.5. Its Tri clip calls Set_False at
            // 0.5 and qingkong at 1.
            Make.Add<地刺>(d, s => { s.targetLayer = Battle.Bodies; s.radius = 0.5f; });
            d.GetComponent<Animator>().AddEvent("Tri", 0.5f, "Set_False");
            d.GetComponent<Animator>().AddEvent("Tri", 1f, "qingkong");
        }
        for (int i = 5; i < 9; i++)
        {
            // The formula i * 2 - 13 spaces the emitters 2 apart: i from 5 to 8 gives x = -3, -1,
            // 1 and 3. All four stand at y 2, just under the top wall's inner face at 2.1.
            GameObject d = device[i] = Hazard("火焰发射器" + i, i * 2 - 13, 2);
            Make.Add<huoyanfashe>(d, h => h.Huoyan = flame);
            d.GetComponent<Animator>().AddEvent("Att", 0.3f, "Doit");
        }

        // The level text starts as 1 and hidden. Ctrl_Creat receives it along with the spawn
        // spots, enemy prefabs and devices.
        GameObject level_Text = Make.Text("NowLevel_text", canvas.transform, "1", 0, 200).gameObject;
        level_Text.SetActive(false);
        GameObject creat = Make.Obj("Ctrl_Creat");
        Make.Add<Ctrl_Creat>(creat, c =>
        {
            c.NowLevel_text = level_Text;
            c.Posfu = posfu.transform;
            c.Emenys = emenys;
            c.Device = device;
            // Both lists start empty.
            c.map_list = new System.Collections.Generic.List<Map_Games>();
            c.can_pos = new System.Collections.Generic.List<Transform>();
        });

        // Boss returns the 堕落骑士 stage's manager object and hands the knight back through knight.
        GameObject fall = Boss(canvas.transform, player.gameObject, out GameObject knight);

        foreach (GameObject g in new[] { camera.gameObject, time.gameObject, walls, scance[0], scance[1], scance[2], mage_Pos, ladder_Pos, posfu, z, f,
            player.gameObject, view.gameObject, canvas, game.gameObject, ladder, creat, fall })
            g.SetActive(true);
    }

    /// <summary>
    /// Each set holds a 地面 and a 墙面 sprite suffixed with i. Index 0 is opaque, and any other index
    /// is fully transparent.
    /// </summary>
    public static GameObject Backdrop(int i)
    {
        GameObject g = Make.Obj("Scance" + i);
        foreach (string part in new[] { "地面", "墙面" })
            Make.Sprite2D(part + i, g.transform, 0, 0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, i == 0 ? 1 : 0);
        return g;
    }

    static void Wall(GameObject walls, float x, float y, float w, float h) => Make.Sprite2D("墙", walls.transform, x, y, w, h, false, null, "Wall");

    // The arena's four walls.
    public static GameObject Walls()
    {
        GameObject walls = Make.Obj("Walls");
        // Each wall is 1 thick, with its inner face on the floor's edge. The top wall at y 2.6
        // spans 2.1..3.1, the bottom at -3.3 spans -3.8..-2.8, and the sides at ±5.7 reach in to
        // ±5.2. The 12-wide top and bottom walls overlap the 8-tall sides at the corners.
        Wall(walls, 0, 2.6f, 12, 1);
        Wall(walls, 0, -3.3f, 12, 1);
        Wall(walls, -5.7f, 0, 1, 8);
        Wall(walls, 5.7f, 0, 1, 8);
        return walls;
    }

    // A root whose children stand at the given x, y pairs.
    static GameObject Points(string name, params float[] xy)
    {
        GameObject g = Make.Obj(name);
        // Integer division drops an odd trailing value, so five floats make two children.
        for (int i = 0; i < xy.Length / 2; i++)
            Make.Obj(name + i, g.transform, xy[i * 2], xy[i * 2 + 1]);
        return g;
    }

    static Transform[] Children(GameObject g)
    {
        // Array index i holds child i, in GetChild order.
        Transform[] t = new Transform[g.transform.childCount];
        for (int i = 0; i < t.Length; i++)
            t[i] = g.transform.GetChild(i);
        return t;
    }

    // An enemy prefab: body on the "Emeny" layer, the scene's clock, a spawn clip that ends in
    // DO_True; with a weapon, its Att clip shows the Emeny_Weaspon hitbox and ends in CanMove_emeny.
    public static GameObject Enemy<T>(string name, bool weapon, Action<T, GameObject> wire) where T : MonoBehaviour
    {
        GameObject g = Make.Sprite2D(name, null, 0, 0, 0.8f, 1, false, "Emeny", "Emeny");
        // The body is 0.8 by 1 on the Emeny layer and is then scaled to 0.83 by 0.9.
        g.transform.localScale = new Vector3(0.83f, 0.9f, 1);
        Animator anim = Make.Add<Animator>(g);
        Battle.Clocked(g, "Scance");
        // The empty clip name puts DO_True at time 1.
        anim.AddEvent("", 1f, "DO_True");
        if (weapon)
        {
            // The hitbox child sits at x 0.6, is 1 by 1.6, and gets the same Hits timings (0.3,
            // 0.5) as the knight's FallAttack.
            Battle.Hits(g, "Att", Weapon(g, 0.6f, 1f, 1.6f), 0.3f, 0.5f);
            anim.AddEvent("Att", 0.8f, "CanMove_emeny");
        }
        // wire runs last, so each enemy's own setup can add children and clip events after the
        // shared ones and can reach the GameObject through g.
        Make.Add<T>(g, e => wire(e, g));
        return Make.Prefab(g);
    }

    static GameObject Weapon(GameObject g, float x, float w, float h)
    {
        // This makes a w by h trigger box on a child at (x, 0), carrying Emeny_Weaspon.
        GameObject hit = Make.Obj("Emeny_Weaspon", g.transform, x, 0);
        Make.Add<BoxCollider2D>(hit, b => { b.size = new Vector2(w, h); b.isTrigger = true; });
        Make.Add<Emeny_Weaspon>(hit);
        return hit;
    }

    // A hazard the level turns on: hidden (alpha 0), on the scene's clock, with its clip's Animator.
    static GameObject Hazard(string name, float x, float y)
    {
        GameObject d = Make.Sprite2D(name, null, x, y);
        d.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Make.Add<Animator>(d);
        Battle.Clocked(d, "Scance");
        return d;
    }

    // The fallen knight's stage: Fall_manger with the intro curtain, the health bar, the knight
    // (inactive until the intro ends; its Att clip shows the FallAttack hitbox) and the shadow
    // prefab that flies in from the 堕落骑士 markers and explodes on screen (Find_Scance, bomb).
    static GameObject Boss(Transform canvas, GameObject player, out GameObject knight)
    {
        // The explosion prefab calls Boom at the start of its clip and BoomDO at 0.3, and
        // Boom_Ctrl targets Battle.Bodies.
        GameObject boom = Make.Sprite2D("爆炸", null, 0, 0);
        Make.Add<bomb>(boom);
        Make.Add<Boom_Ctrl>(boom, b => b.targetLayer = Battle.Bodies);
        Animator boom_Anim = Make.Add<Animator>(boom);
        boom_Anim.AddEvent("", 0, "Boom");
        boom_Anim.AddEvent("", 0.3f, "BoomDO");
        Make.Prefab(boom);

        // The shadow's only Find_Scance entry is 月影_身影, and it also knows the explosion prefab.
        // Its clip calls Boom_Do_This at 1.2, and Fall_Move_Goone runs at speed 5.
        GameObject shadow = Make.Sprite2D("月影", null, 0, 0, 0.6f, 1.5f, true);
        GameObject look = Make.Sprite2D("月影_身影", shadow.transform, 0, 0);
        Make.Add<Fall_Move_Goone>(shadow, m => m.speed = 5);
        Make.Add<Find_Scance>(shadow, s => { s.games = new[] { look }; s.Boome = boom; });
        Make.Add<Animator>(shadow).AddEvent("", 1.2f, "Boom_Do_This");
        Make.Prefab(shadow);

        Image curtain = Make.Image("BoosMubu", canvas);
        // These local helpers zero the alpha of the curtain's two texts and two images; the
        // curtain itself starts inactive.
        Text Faded(Text t) { t.color = new Color(1, 1, 1, 0); return t; }
        Image Clear(Image i) { i.color = new Color(1, 1, 1, 0); return i; }
        Text text_mubu = Faded(Make.Text("Text_mubu", curtain.transform, "堕落骑士", 0, 100));
        Text text_2 = Faded(Make.Text("Text_2", curtain.transform, "他曾是国王最忠诚的骑士", 0, -100));
        Image image_S = Clear(Make.Image("Image_S", curtain.transform, -400, 0)), image_S2 = Clear(Make.Image("Image_S2", curtain.transform, 400, 0));
        curtain.gameObject.SetActive(false);
        GameObject bar = Make.Image("Yueying_Boold", canvas, 0, -480).gameObject;
        // An x scale of 0 leaves the boss bar with no width. Its XueTiao and Huanchong children
        // are scaled 2.75 wide.
        bar.transform.localScale = new Vector3(0, 1, 1);
        GameObject xueTiao = Make.Image("XueTiao", bar.transform).gameObject, huanchong = Make.Image("Huanchong", bar.transform).gameObject;
        xueTiao.transform.localScale = huanchong.transform.localScale = new Vector3(2.75f, 1, 1);

        knight = Make.Sprite2D("堕落骑士", null, 0, 1.2f, 0.8f, 1.2f, false, "Emeny", "Emeny");
        GameObject k = knight;
        Make.Add<Animator>(k);
        GameObject attack = Make.Obj("FallAttack", k.transform, 0.6f, 0);
        Make.Add<BoxCollider2D>(attack, b => { b.size = new Vector2(0.9f, 1.2f); b.isTrigger = true; });
        Make.Add<FallAttack>(attack);
        Battle.Hits(k, "Att", attack, 0.3f, 0.5f);
        // The knight gets player, speed 2, Heath 10, Atting true, the Scance clock, and the bar's
        // XueTiao and Huanchong.
        Make.Add<Fallknight>(k, b => { b.player = player; b.timeline = Battle.Clocked(k, "Scance"); b.XueTiao = xueTiao; b.Huanchong = huanchong; b.speed = 2; b.Heath = 10; b.Atting = true; });

        GameObject g = Make.Obj("堕落骑士管理");
        Make.Add<Fall_manger>(g, m =>
        {
            m.yueying = shadow;
            m.Yueying_Boold = bar;
            m.DuoluoBenshen = k;
            m.BoosMubu = curtain.gameObject;
            m.Text_mubu = text_mubu.gameObject;
            m.Text_2 = text_2.gameObject;
            m.Image_S = image_S.gameObject;
            m.Image_S2 = image_S2.gameObject;
        });
        return g;
    }
}
