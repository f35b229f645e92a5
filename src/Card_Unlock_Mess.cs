/// <summary>
/// Pairs a card type with a Lock flag that starts false.
/// </summary>
public class Card_Unlock_Mess
{
    public Card_Ctrl Card_type;
    public bool Lock = false;
}
