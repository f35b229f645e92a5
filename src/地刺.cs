/*
 * Damages objects within radius of this object. Update gathers colliders on targetLayer inside the
 * circle. Each one tagged Emeny or Player takes 1 damage unless it is already in list; it is then
 * added to list and the Tri animator flag is set. Set_False clears the flag and qingkong clears
 * the list. Wait_Time_CanSee repeats the same pass on the last gathered colliders after 0.1
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 地刺 : MonoBehaviour
{
    [Header("影响图层")]
    public LayerMask targetLayer;
    public float radius;
    private Animator anim;

    public List<GameObject> list = new List<GameObject>();

    public bool IsCCC;

    Collider2D[] aroundObjects;

    // Start is called before the first frame update
    void Start()
    {
       
        anim = GetComponent<Animator>();



    }

    /// <summary>
    /// Draws the same circle that Update queries, so radius can be tuned in the editor.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, radius);
    }

    // Update is called once per frame
    void Update()
    {



        aroundObjects = Physics2D.OverlapCircleAll(transform.position, radius, targetLayer);

      

        if (aroundObjects != null)
        {
            foreach(Collider2D collider in aroundObjects)
            {
                if (collider.CompareTag("Emeny"))
                {

                    // An object that is already listed is skipped until qingkong replaces the
                    // list, so an enemy standing still takes 1 damage in total, not 1 per frame.
                    if (!GetNow_injurd(collider.gameObject))
                    {
                        // Assumes every Emeny-tagged collider in range has an Enemy component.
                        collider.GetComponent<Enemy>().Injurd(1,false);
                    }

                    anim.SetBool("Tri", true);
                    // The object is appended again on every frame it stays in range, so the list
                    // keeps growing until qingkong clears it; GetNow_injurd needs only one entry
                    // to find it.
                    list.Add(collider.gameObject);
                }
                if (collider.CompareTag("Player"))
                {


                    if (!GetNow_injurd(collider.gameObject))
                    {
                        collider.GetComponent<Player>().Injurd(1);
                    }
                    anim.SetBool("Tri", true);
                    list.Add(collider.gameObject);
                }
            }
        }
    }


    IEnumerator Wait_Time_CanSee()
    {


        // After the pause it reuses the colliders from the latest Update rather than running a new
        // overlap query.
        yield return new WaitForSeconds(0.1F);



        if (aroundObjects != null)
        {
            foreach (Collider2D collider in aroundObjects)
            {
                if (collider.CompareTag("Emeny"))
                {


                    if (!GetNow_injurd(collider.gameObject))
                    {
                        collider.GetComponent<Enemy>().Injurd(1,false);
                    }
                    anim.SetBool("Tri", true);

                    list.Add(collider.gameObject);
                }
                if (collider.CompareTag("Player"))
                {


                    if (!GetNow_injurd(collider.gameObject))
                    {
                        collider.GetComponent<Player>().Injurd(1);
                    }
                    anim.SetBool("Tri", true);
                    list.Add(collider.gameObject);


                  
                }
            }
        }



    }



    public void Set_False()
    {
        anim.SetBool("Tri", false);
    }



    public void qingkong()
    {
        list = new List<GameObject>();
    }

    /// <summary>
    /// Linear search by reference equality; its cost grows with the list length, which includes
    /// repeated entries.
    /// </summary>
    public bool GetNow_injurd(GameObject thisgame)
    {
        foreach(GameObject item in list)
        {
            if(item == thisgame)
            {
                return true;
            }
        }
        return false;
    }
}
