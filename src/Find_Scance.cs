/*
 * Each frame it checks whether its position lies inside a fixed rectangle, x between -5.18 and
 * 5.19 and y between -2.84 and 2.13. It fades the games sprites in when inside and out when
 * outside. Boom_Do_This spawns Boome at its position and destroys itself one second later.
 */
using UnityEngine;
using DG.Tweening;
public class Find_Scance : MonoBehaviour
{
    public bool NowCanSee;

    public GameObject[] games;

    public GameObject Boome;
    void Start()
    {
        
    }

    void Update()
    {
        // New fade tweens are started on every frame in both branches, not only when the
        // visibility changes.
        if(transform.position.x>-5.18
            &&transform.position.x< 5.19 
            && transform.position.y > -2.84&&
            transform.position.y<= 2.13)
        {
            NowCanSee = true;
            foreach(GameObject g in games)
            {
                g.GetComponent<SpriteRenderer>().DOFade(1f, 0.5f);
            }
        }
        else
        {
            NowCanSee = false;
            foreach (GameObject g in games)
            {
                g.GetComponent<SpriteRenderer>().DOFade(0f, 0.1f);
            }
        }
    }

    public void Boom_Do_This()
    {
        Instantiate(Boome, gameObject.transform.position,Quaternion.identity);
        
        // Invoke finds the method by name, so this string must match Dest exactly.
        Invoke("Dest", 1f);
    }
    public void Dest()
    {
        Destroy(gameObject);
    }
}
