/*
 * LitJson targets for leaderboard JSON: one ranked entry, and the player's own rank and score.
 */
using System;
using System.Xml.Serialization;
public class Rank_list 
{
    public Int32 id { get; set; }
    public String name { get; set; }
    public Int32 score { get; set; }
}
public class Myself
{
    public Int32 rowno { get; set; }

    public Int32 score { get; set; }
}
