/*
 * Loads saved progress and lays the owned cards onto the display panels. Start and Updata_This
 * both read the card list, gold and max score from Save and publish gold and score on
 * Scane_Mess.Instate. They then look up each card's display data through Card_Manger and fill the
 * Cards_Panel slots in list order. Start also reads the player name and shows Creat_Name when none
 * is saved.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cards_Main_manger : MonoBehaviour
{
    private List<Cards_Type> Cards_list;
    private List<Card_Manger.Card_Mess> Card_All_Mess;
    public GameObject[] Cards_Panel;
    public GameObject Creat_Name;

    private void Start()
    {
        Cards_list = new List<Cards_Type>();
        Card_All_Mess = new List<Card_Manger.Card_Mess>();
        Cards_list = Save.Instance.load();//读取卡牌
        string name = Save.Instance.load_Data_Name();//读取名字
        if(name == null)
        {
            Creat_Name.SetActive(true);
        }
        else
        {
            Scane_Mess.Instate.Name = name;
        }
        foreach (Cards_Type card in Cards_list)
        {
            print(card.card_type.ToString());
        }
        print("读取总共的卡牌是"+Cards_list.Count);
        string gold = Save.Instance.load_Data_Gold();//读取金额
        // int.Parse throws if the saved gold text is null or is not a whole number, and the same
        // holds for the max score below.
        Scane_Mess.Instate.Gold = int.Parse(gold);
        string Max = Save.Instance.load_Data_Max();//读取积分
        Scane_Mess.Instate.MaxScore = int.Parse(Max);
        foreach (Cards_Type card in Cards_list)//根据ID获取卡牌数据
        {
            Card_All_Mess.Add(Card_Manger.Instance.Get_Card_enum(card.card_type));
        }
        // Index i pairs the i-th saved card with the i-th panel, so Cards_Panel needs at least as
        // many entries as saved cards. Slots that are already Open are skipped, so a refresh
        // leaves filled slots as they are.
        for(int i = 0; i < Card_All_Mess.Count; i++)
        {
            if (Cards_Panel[i].GetComponent<Cards_Static>().Open == false)
            {
                Cards_Panel[i].GetComponent<Cards_Static>().Set_Card(Card_All_Mess[i], Cards_list[i]);
            }
        }
    }
    public void Updata_This()
    {
        Cards_list = new List<Cards_Type>();
        Card_All_Mess = new List<Card_Manger.Card_Mess>();
        Cards_list = Save.Instance.load();//读取卡牌
        foreach (Cards_Type card in Cards_list)
        {
            print(card.card_type.ToString());
        }
        string gold = Save.Instance.load_Data_Gold();//读取金额
        Scane_Mess.Instate.Gold = int.Parse(gold);
        string Max = Save.Instance.load_Data_Max();//读取积分
        Scane_Mess.Instate.MaxScore = int.Parse(Max);
        foreach (Cards_Type card in Cards_list)//根据ID获取卡牌数据
        {
            Card_All_Mess.Add(Card_Manger.Instance.Get_Card_enum(card.card_type));
        }
        for (int i = 0; i < Card_All_Mess.Count; i++)
        {
            if (Cards_Panel[i].GetComponent<Cards_Static>().Open == false)
            {
                Cards_Panel[i].GetComponent<Cards_Static>().Set_Card(Card_All_Mess[i], Cards_list[i]);
            }
        }
    }
    private void Update()
    {
        
    }
}
