using UnityEngine;

/// <summary>
/// Counts one run of the tower: kills and cards played. The score grows with the level reached,
/// the kills and the cards; the card chance and the gold grow with the score.
/// </summary>
public class Total : MonoBehaviour
{
    public static Total total;

    public int Emeny_num;//击杀数
    public int Card_num;//出牌数

    private void Awake()
    {
        total = this;
    }

    public int Get_Scorce()
    {
        return Game_Manger.game_Manger.Now_Level * 10 + Emeny_num * 5 + Card_num * 2;
    }

    /// <summary>
    /// 0 to 100: the share of the bar that draws a card.
    /// </summary>
    public int Get_pro()
    {
        return Mathf.Min(100, Get_Scorce() / 5);
    }

    public int Get_Gold()
    {
        return 10 + Get_Scorce() / 10;
    }
}
