/*
 * Builds each level's enemy layout and moves on once it is cleared. Start gathers spawn points
 * from Posfu's children and calls Creat_map, which hides the previous traps. Creat_map then either
 * hands the level to Fall_manger or flashes the level number, may enable traps, and after 1.5 s
 * spawns enemies by level band at distinct free points. map_list records each spawn. Once Can_DoIt
 * is set, Update counts the live entries each frame and calls GO_Next.Go_next.DoTizi when none
 * remain.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Ctrl_Creat : MonoBehaviour
{
	public static Ctrl_Creat ctrl;
	public GameObject NowLevel_text;
	/// <summary>
	/// Can_DoIt stays false while the level number shows, so Update cannot see an empty map_list
	/// and advance early. It is set true in the same step that spawns the enemies.
	/// </summary>
	bool Can_DoIt;
	public Transform Posfu;
	public Transform[] Pos;//生成怪物的点
	public GameObject[] Emenys;//怪物
	public GameObject[] Device;//机关预制体;
	public List<Map_Games> map_list;
	/// <summary>
	/// Free spawn points for the current layout. Each spawn removes its point, so two enemies never
	/// share a point within one level.
	/// </summary>
	public List<Transform> can_pos;
	Map_Games map_game;
	public int Get_Enemy_num;
	public GameObject dici;
	public GameObject huoyan;
	private void Awake()
    {
		ctrl = this;
    }
    void Start()
	{
		Pos = new Transform[Posfu.childCount];
		for (int i = 0;i < Posfu.childCount;i++)
        {
			Pos[i] = Posfu.GetChild(i);
			can_pos.Add(Pos[i]);
        }//随机怪物点
		Creat_map();
	}
	private void Update()
    {
		if (!Can_DoIt)
			return;
		Get_Enemy_num = Get_Enemy_num_Model();
		// Destroyed enemies compare equal to null under Unity's object equality, so killed enemies
		// drop out of the count.
		if (Get_Enemy_num <= 0)//怪物死亡后捎入下一关
		{
			GO_Next.Go_next.DoTizi();
		}
    }
	public int Get_Enemy_num_Model()
    {
		int num = 0;
		foreach(Map_Games map in map_list)
        {
			if(map.enemy != null)
            {
				num++;
            }
        }
		return num;
    }
	public void Creat_map()
    {
        // dici and huoyan hold the Device entries chosen for the previous level, and they are
        // hidden before the new layout.
        if (dici != null)
        {
			dici.SetActive(false);
		}
		if (huoyan != null)
        {
			huoyan.SetActive(false);
        }
        // Random.Range(0,10) <= 6 holds for 0 through 6, so level 20 takes this branch 7 times in
        // 10, and level 40 always does. Here the Fall_manger object is the only tracked entry.
        if ((Game_Manger.game_Manger.Now_Level == 20 && Random.Range(0,10) <= 6) || Game_Manger.game_Manger.Now_Level == 40)
        {
			Clear_All_map();

			map_list = new List<Map_Games>();
			FindObjectOfType<Fall_manger>().Start_do_Fall();
			map_game = new Map_Games();
			map_game.enemy = FindObjectOfType<Fall_manger>().gameObject;
			map_game.type = 0;
			map_list.Add(map_game);
			return;
        }
		Can_DoIt = false;
		// A zero-duration fade resets the alpha to 1 at once, undoing the fade to 0 started for
		// the previous level.
		NowLevel_text.GetComponent<Text>().DOFade(1,0);
		NowLevel_text.SetActive(true);
		NowLevel_text.GetComponent<Text>().text = Game_Manger.game_Manger.Now_Level.ToString();
        NowLevel_text.GetComponent<RectTransform>().DOScale(new Vector3(0.6636f,0.5962f,0),0.3f);
		StartCoroutine(Wait_map_creat());
		NowLevel_text.GetComponent<Text>().DOFade(0, 2f).OnComplete(()=> { return; });
		// Each trap group has a 3-in-10 chance. dici picks one of Device 0 to 4 and huoyan one of
		// Device 5 to 8, so Device needs at least 9 entries.
		if (Random.Range(0,10) <= 2)
        {
			dici = Device[Random.Range(0,5)];
			dici.SetActive(true);
			dici.GetComponent<SpriteRenderer>().DOFade(1,0.8f);
        }
		if (Random.Range(0,10) <= 2)
        {
			huoyan = Device[Random.Range(5, 9)];
			huoyan.SetActive(true);
			huoyan.GetComponent<SpriteRenderer>().DOFade(1, 0.8f);
		}
	}
	IEnumerator Wait_map_creat()
    {
        yield return new WaitForSeconds(1.5f);
		NowLevel_text.SetActive(false);
		Can_DoIt = true;
		Clear_All_map();
		map_list = new List<Map_Games>();
		// Level 1 spawns a single type-0 enemy.
		if (Game_Manger.game_Manger.Now_Level <= 3)
		{
			if (Game_Manger.game_Manger.Now_Level == 1)
			{
				int Ranpos = Random.Range(0, can_pos.Count);
				GameObject obj = Instantiate(Emenys[0], can_pos[Ranpos].position, Quaternion.identity);
				map_game = new Map_Games();
				map_game.enemy = obj;
				map_game.Pos = can_pos[Ranpos];
				map_game.type = 0;
				map_list.Add(map_game);
			}
			else
			{
				// Levels 2 and 3 spawn 1 or 2 enemies of type 0 or 1, because integer Random.Range
				// excludes its upper bound.
				int num1 = Random.Range(1, 3);

				for (int i = 0; i < num1; i++)
				{
					int Ranpos = Random.Range(0, can_pos.Count);
					int RanEmeny = Random.Range(0, 2);
					GameObject obj = Instantiate(Emenys[RanEmeny], can_pos[Ranpos].position, Quaternion.identity);
					map_game = new Map_Games();
					map_game.enemy = obj;
					map_game.Pos = can_pos[Ranpos];
					map_game.type = RanEmeny;
					map_list.Add(map_game);
					// Removing the used point keeps later spawns off it. Levels above 20 spawn up
					// to 6 enemies, so Posfu needs at least 6 children.
					can_pos.RemoveAt(Ranpos);
				}
			}
		}
		else if (Game_Manger.game_Manger.Now_Level > 3 && Game_Manger.game_Manger.Now_Level <= 10)
		{
			// Levels 4 to 10 spawn 1 to 5 enemies from Emenys 0 to 3.
			int num1 = Random.Range(1, 6);
			for (int i = 0; i < num1; i++)
			{
				int Ranpos = Random.Range(0, can_pos.Count);
				int RanEmeny = Random.Range(0, 4);
				GameObject obj = Instantiate(Emenys[RanEmeny], can_pos[Ranpos].position, Quaternion.identity);
				map_game = new Map_Games();
				map_game.enemy = obj;
				map_game.Pos = can_pos[Ranpos];
				map_game.type = RanEmeny;
				map_list.Add(map_game);
				can_pos.RemoveAt(Ranpos);
			}
		}
		else if (Game_Manger.game_Manger.Now_Level > 10 && Game_Manger.game_Manger.Now_Level <= 20)
		{
			int num1 = Random.Range(1, 6);
			for (int i = 0; i < num1; i++)
			{
				int Ranpos = Random.Range(0, can_pos.Count);
				// Levels 11 to 20 spawn 1 to 5 enemies from Emenys 1 to 5, so Emenys needs at
				// least 6 prefabs.
				int RanEmeny = Random.Range(1, 6);
				GameObject obj = Instantiate(Emenys[RanEmeny], can_pos[Ranpos].position, Quaternion.identity);
				map_game = new Map_Games();
				map_game.enemy = obj;
				map_game.Pos = can_pos[Ranpos];
				map_game.type = RanEmeny;
				map_list.Add(map_game);
				can_pos.RemoveAt(Ranpos);
			}
		}
		else
		{
			// Levels above 20 spawn 3 to 6 enemies from Emenys 0 to 5.
			int num1 = Random.Range(3, 7);
			for (int i = 0; i < num1; i++)
			{
				int Ranpos = Random.Range(0, can_pos.Count);
				int RanEmeny = Random.Range(0, 6);
				GameObject obj = Instantiate(Emenys[RanEmeny], can_pos[Ranpos].position, Quaternion.identity);
				map_game = new Map_Games();
				map_game.enemy = obj;
				map_game.Pos = can_pos[Ranpos];
				map_game.type = RanEmeny;
				map_list.Add(map_game);
				can_pos.RemoveAt(Ranpos);
			}
		}
	}
	/// <summary>
	/// Refills can_pos from the cached Pos array so every point is free again. Enemies still alive
	/// stay in the scene, and Clear_ALL_Emeny is what destroys them.
	/// </summary>
	public void Clear_All_map()
    {
		map_list = new List<Map_Games>();
		can_pos = new List<Transform>();
		for (int i = 0; i < Posfu.childCount; i++)
		{
			can_pos.Add(Pos[i]);
		}
	}
	public void Clear_ALL_Emeny()
	{
		print(map_list.Count);
		foreach (Map_Games map1 in map_list)
		{
			if (map1.enemy != null)
			{
				Destroy(map1.enemy);
			}
		}
	}
	/// <summary>
	/// Returns false when any recorded spawn point has the same position as the given transform.
	/// Positions are compared, not references.
	/// </summary>
	public bool GetCanDOPos(Transform transform)
    {
		foreach (Map_Games map1 in map_list)
        {
			if (map1.Pos.position == transform.position)
				return false;
        }
		return true;
    }
}
/// <summary>
/// One spawned entry: the enemy object, the point it spawned at and its index into Emenys.
/// </summary>
public class Map_Games
{
	public GameObject enemy;
	public Transform Pos;
	public int type;
	public Map_Type Game_Type;//地图类型
}
