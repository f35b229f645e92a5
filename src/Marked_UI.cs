using UnityEngine;

/// <summary>
/// The page the UI is on (Tasl sets it when its panel closes).
/// </summary>
public class Marked_UI : MonoBehaviour
{
    public static Marked_UI UI;

    public enum Page
    {
        Start_Start,
    }

    public Page Now_Page;

    private void Awake()
    {
        UI = this;
    }
}
