using UnityEngine;

public class Player_main_Ctiy : MonoBehaviour
{
    /// <summary>
    /// Static flags, so every script reads the same state no matter which instance set it.
    /// </summary>
    public static bool Now_Take;
    public static bool CBqs;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Colliders must carry the MainCtiy tag and contain the given text in their name.
        if (collision.tag.Equals("MainCtiy") && collision.gameObject.name.Contains("国王"))
        {
            Now_Take = true;
            Figure.Takeing = true;
        }
        if (collision.tag.Equals("MainCtiy") && collision.gameObject.name.Contains("城堡骑士"))
        {
            CBqs = true;
        }
        
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("MainCtiy") && collision.gameObject.name.Contains("国王"))
        {
            Now_Take = false;
            Figure.Takeing = false;
        }
        if (collision.tag.Equals("MainCtiy") && collision.gameObject.name.Contains("城堡骑士"))
        {
            CBqs = false;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
