/*
 * Tracks one enemy inside this object's trigger. An object tagged "Emeny" that enters becomes
 * target and flashes through its material's _FlashAmount, and leaving clears target only if it is
 * the tracked one. Injuer_This damages target, and Update hides the first child while no enemy is
 * tracked.
 */
using UnityEngine;
using DG.Tweening;

public class Icon_Find : MonoBehaviour
{
    public GameObject target;
    public bool Find_emeny = false;
    

    public GameObject Add_Boold;//图片

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A later entrant replaces target, but the earlier one keeps flashing until it exits.
        if (collision.tag.Equals("Emeny"))
        {
            collision.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 1);
            Find_emeny = true;
            target = collision.gameObject;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Emeny"))
        {
            collision.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0);

            if (collision.gameObject == target)
            {
                Find_emeny = false;
                target = null;
            }
        }
    }

    public void Injuer_This(int boold)
    {
        if (target != null)
        {
            target.GetComponent<Enemy>().Injurd(boold,true);

        }
    }

    public void Anim_False()
    {
        gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // On each frame with no enemy, the first child fades to 0 at once. The catch ignores a
        // missing child or renderer.
        if(Find_emeny==false)
        {
            //关闭动画
            try
            {
                this.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0);
            }
            catch 
            {

            }
        }
    }

    public void Set_Parse()
    {
        this.gameObject.transform.parent = target.transform;
    }

    public void Add_UI()
    {
        Add_Boold.SetActive(true);
    }
}
