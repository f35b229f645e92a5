/*
 * Plain data holders: Init_Card_Save keeps three Card_Ctrl slots, and Card_index pairs a Card_Ctrl
 * with an index.
 */
using UnityEngine;

public class Init_Card_Save
{
    public Card_Ctrl card1 { get; set; }
    public Card_Ctrl card2 { get; set; }
    public Card_Ctrl card3 { get; set; }
    public Init_Card_Save()
    {
        
    }
}
public class Card_index
{
    public Card_Ctrl card { get; set; }
    public int index { get; set; }
    public Card_index()
    {

    }
}
