/*
 * Deals the game manager's current Att value to any collider tagged Emeny that carries an Enemy
 * component when it enters the sword's 2D trigger.
 */
using UnityEngine;
using DG.Tweening;
public class Sword : MonoBehaviour
{
    private void Start()
    {
        
    }
    private void Update()
    {

    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Emeny") && collision.gameObject.GetComponent<Enemy>() != null)
        {
            collision.gameObject.GetComponent<Enemy>().Injurd(Game_Manger.game_Manger.Att,false);
        }
    }

}
