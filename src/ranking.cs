/*
 * Trigger zone for the main city. When a Player-tagged collider enters, it sets the static
 * NowRanking flag if its own name contains 排行榜, or NowStart otherwise, and grows its hint objects.
 * On exit it clears that flag and shrinks the hints to zero. View_manger's attack button reads
 * these flags.
 */
using UnityEngine;
using Chronos;
using UnityEngine.UI;
using DG.Tweening;

public class ranking : MonoBehaviour
{
    public GameObject[] ups;
    public GameObject[] lefts;
    /// <summary>
    /// Static, so the flags are shared by every ranking instance. Any zone of the same kind sets or
    /// clears the same flag.
    /// </summary>
    public static bool NowRanking;
    public static bool NowStart;
    // Start is called before the first frame update
    void Start()
    {
        

    }
    // Update is called once per frame
    void Update()
    {
       
    }

     void OnTriggerEnter2D(Collider2D collision)//进入区域，显示提示
    {
        if (collision.tag.Equals("Player"))
        {
            if (this.gameObject.name.Contains("排行榜"))
            {
                NowRanking = true;
            }else
            {
                NowStart = true;
            }
            foreach (GameObject obj in ups)
            {
                // ups open along Y to 1.7485 and lefts along X to 0.0621, each over 0.5 s.
                obj.transform.DOScaleY(1.7485f, 0.5f);
            }
            foreach (GameObject obj in lefts)
            {
                obj.transform.DOScaleX(0.0621f, 0.5f);
            }
        }
    }
     void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            if (this.gameObject.name.Contains("排行榜"))
            {
                NowRanking = false;
            }
            else
            {
                NowStart = false;
            }
            foreach (GameObject obj in ups)
            {
                obj.transform.DOScaleY(0, 0.5f);
            }
            foreach (GameObject obj in lefts)
            {
                obj.transform.DOScaleX(0,0.5f);
            }
        }
    }
}
