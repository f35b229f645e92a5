/*
 * Fills a leaderboard panel from a web service. Start runs Get_rank on a background thread, which
 * fetches the top list and the player's own row as JSON strings. Load_PHB polls until that thread
 * has ended. Then, if Scane_Mess.Instate.Name is set, Get_Rank parses both strings with LitJson
 * and writes them into the 30 row objects in games and the three Text fields. The strings rank and
 * myself_rank carry the thread's results to the main thread, and Load_PHB reads them only after
 * Join reports the thread finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using System.Threading;
using System;

public class RankingManger : MonoBehaviour
{
    public GameObject Canv;
    public GameObject RankList;
    public List<Rank_list> rank_list;
    public GameObject[] games;
    public GameObject Panel;
    public Text Mysoce;
    public Text MyRand;
    public Text MyName;
    public Button off;
    public string myself_rank;
    private string Get_Rand_url = "http://203.0.113.10:80/Get_Rank";

    private string Get_Rand_myself = "http://203.0.113.10:80/Get_Myself_Rank?";


    public string rank="";

    public int index = 0;

    Thread thread;


    private void Start()
    {
        rank_list = new List<Rank_list>();
        // Closing restores the hidden UI through View_manger and slides this panel to x = 2300
        // over 0.5 seconds.
        off.onClick.AddListener(() =>
        {
            View_manger.Instace.Hidden_UI(true);
            transform.GetComponent<RectTransform>().DOMoveX(2300, 0.5f);
        });

        thread = new Thread(Get_rank);

        thread.Start();

        // Reads the thread's results after 3 seconds; while the requests still run, Load_PHB
        // looks again every half second.
        Invoke("Load_PHB", 3f);
    
    }

    public void Load_PHB()
    {
        // Join(0) returns at once: it is false while the requests are still running, so the main
        // thread never blocks waiting for the network.
        if (!thread.Join(0))
        {
            Invoke("Load_PHB", 0.5f);
            return;
        }
        if (Scane_Mess.Instate.Name != null)
        {
            Get_Rank(Scane_Mess.Instate.Name);
        }
    }
    public void gamefalse()
    {
        gameObject.SetActive(false);
    }

    public void Get_Rank(string Myname)
    {

        index = 0;
        try
        {
            // Any exception here, such as bad or missing JSON or a missing row object, is
            // swallowed, so the panel keeps whatever it showed before.
            Myself my = LitJson.JsonMapper.ToObject<Myself>(myself_rank);
            rank_list = LitJson.JsonMapper.ToObject<List<Rank_list>>(rank);
            MyName.text = Myname;
            int i = 0;

            SetTrue();

            foreach (var item in rank_list)
            {
                Add_List(item, i);
                i++;

            }
            // Hides the rows that received no entry; with 12 entries, rows 12 to 29 are
            // deactivated. The games array needs at least 30 elements.
            SetFalse(i);
            Mysoce.text = my.score+"";
            MyRand.text =my.rowno+"";
        }
        catch (Exception)
        {

        }

    }

    public void Get_rank()
    {
        try
        {
            rank = HTTP.GetHttpResponse(Get_Rand_url);
            // Both requests run in sequence inside one try, so if the first throws, the second is
            // never sent and both fields keep their earlier values.
            myself_rank = HTTP.GetHttpResponse(Get_Rand_myself + "Game_Name=" + Scane_Mess.Instate.Name);

        }
        catch (Exception)
        {


        }

    }
    public void SetFalse(int num)
    {
        for (int i = num; i < 30; i++)
        {
            games[i].SetActive(false);
        }
    }
    public void SetTrue()
    {

        for (int i = 0; i < 30; i++)
        {
            if (!gameObject.active)
            {
                games[i].SetActive(true);
            }
        }

    }
    private void Update()
    {

    }
    public void Add_List(Rank_list rank,int i)
    {
        // index is shared across rows and reset in Get_Rank, so rows are numbered 1, 2, 3… in list
        // order, not from any value in the JSON.
        foreach (Transform item in games[i].transform)
        {
            if (item.gameObject.name.Contains("排名"))
            {
                index++;
                item.gameObject.GetComponent<Text>().text = index+"";
            }
            if (item.gameObject.name.Contains("名字"))
            {
                item.gameObject.GetComponent<Text>().text = rank.name + "";
            }
            if (item.gameObject.name.Contains("分数"))
            {
                item.gameObject.GetComponent<Text>().text = rank.score+"";
            }

        }

    }
}
