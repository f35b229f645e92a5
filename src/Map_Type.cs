/// <summary>
/// 地图类型 of a spawned entry (Map_Games.Game_Type).
/// </summary>
public enum Map_Type
{
}
