using UnityEngine;

/// <summary>
/// Contact damage of a fixed 1 to the player.
/// </summary>
public class FallAttack : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player"))
        {
            // Assumes anything tagged Player carries a Player component.
            collision.GetComponent<Player>().Injurd(1);
        }
    }
}
