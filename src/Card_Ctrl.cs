/// <summary>
/// Card kinds, in Card_Manger.Init_Card's order: Game_Manger.Wait_Qualyy indexes Card_All_Index by
/// this position.
/// </summary>
public enum Card_Ctrl
{
    Noon,
    Att_Card,
    Att_Super,
    Add_Heath_Card,
    Add_Heath_Super,
    Gold_Sword,
    Iron_Axe,
    Protect,
    Speedup,
    Flame,
    TimeLow,
    Giant_tanks,
    Supplement,
    Nojurct,
    Die_all,
    Go_next,
}
