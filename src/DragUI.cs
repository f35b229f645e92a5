using UnityEngine;

/// <summary>
/// Drags a hand card to play it.
/// </summary>
public class DragUI : MonoBehaviour
{
    public static bool NoDrag;
    public GameObject Icon;
}
