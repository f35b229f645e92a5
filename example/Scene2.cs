// Scene 2, the tutorial, built in code as the Unity scene would hold it: the battle's shared parts
// (Battle), the walled floor of scene 1, Teaching_Take's dialogue box and pointers, and its two
// goblins, hidden until the talk calls them: the first (Teach, type 0) is beaten with the sword, the
// second (type 1, one health point) with the attack card.
using UnityEngine;
using UnityEngine.UI;

public static class Scene2
{
    public static void Build()
    {
        var (canvas, camera, time, end, player, view, hand) = Battle.Fight(-3);
        hand.Is_Teatching = true;
        GameObject scance = Scene1.Backdrop(0);
        Game_Manger game = Battle.Game_Manger(player, view.Joy.GetComponent<Joystick>(), end, new[] { scance });
        GameObject walls = Scene1.Walls();

        GameObject over = Make.Sprite2D("Over", null, 0, 0);
        Make.Add<Time_Des>(over);
        Make.Prefab(over);
        // A goblin of scene 1 placed in the scene, inactive; it fades in (SLM_Z) when shown.
        GameObject Goblin(string name, int type, int heath, float x, float y)
        {
            GameObject prefab = Scene1.Enemy<Normal_Enemy>("哥布林", true, (e, g) => { e.At = 1; e.Heath = heath; e.speed = 1.5f; e.Over = over; e.Is_Main_Ctiy = true; e.type = type; });
            prefab.SetActive(false);
            GameObject g = Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
            g.name = name;
            g.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            Make.Add<SLM_Z>(g);
            return g;
        }
        GameObject gebulin = Goblin("gebulin", 0, 2, 3, -0.5f);
        Make.Add<Teach>(gebulin);
        GameObject gebulin2 = Goblin("Gebulin2l", 1, 1, 2, 0.5f);

        Image box = Make.Image("Take_Box", canvas.transform, 0, 300);
        Text doTake = Make.Text("doTake", box.transform);
        GameObject Mark(string name, float x, float y)
        {
            GameObject m = Make.Image(name, canvas.transform, x, y).gameObject;
            m.SetActive(false);
            return m;
        }
        GameObject teach = Make.Obj("Teaching_Take");
        Make.Add<Teaching_Take>(teach, t =>
        {
            t.doTake = doTake;
            t.gebulin = gebulin;
            t.Gebulin2l = gebulin2;
            t.DontDo = Mark("DontDo", 0, 0);
            t.Zhizhen = Mark("Zhizhen", 860, -100);
            t.ZHizhen2 = Mark("ZHizhen2", -250, -200);
            t.zz3 = Mark("zz3", 150, 100);
            t.zz4 = Mark("zz4", 860, -100);
            t.xiangqing = hand.Card_Mess_game;
            t.Jiesuan = end.gameObject;
        });

        foreach (GameObject g in new[] { camera.gameObject, time.gameObject, walls, scance, player.gameObject, view.gameObject, canvas, game.gameObject, teach })
            g.SetActive(true);
    }
}
