using UnityEngine;
using DG.Tweening;
using Chronos;
/// <summary>
/// Hitbox child of an enemy: deals the parent's Attack to the player on contact, so the parent must
/// implement Enemy.
/// </summary>
public class Emeny_Weaspon : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            
            if (
                collision.gameObject.GetComponent<Player>() != null)
            collision.gameObject.GetComponent<Player>().
                Injurd(transform.parent.gameObject.GetComponent<Enemy>().Attack);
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
