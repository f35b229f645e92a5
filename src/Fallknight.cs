/*
 * The boss walks toward the player on its Chronos timeline. Within 0.7 units it triggers its "Att"
 * animation and holds still for 1 s. Atting is shared with Fall_manger, which sets it during the
 * intro and shadow phases; Update does nothing while it is true. Injurd lowers Heath, resizes two
 * health bar images and flashes the sprite. When Heath reaches zero, Destory_Enemy counts the
 * kill, reveals the exit, stops the manager's phases and collapses the bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Chronos;
using DG.Tweening;
public class Fallknight : MonoBehaviour,Enemy
{
    public GameObject player;
    public Material material;
    public Timeline timeline;
    public Animator animator;
    public GameObject XueTiao;
    public GameObject Huanchong;
    public float speed = 3f;

    public int Heath = 10;
    public bool Atting;
    /// <summary>
    /// onedo keeps a second attack from starting until Wait_Time_Stop clears it.
    /// </summary>
    bool onedo;
    void Start()
    {
        material = GetComponent<SpriteRenderer>().material;
        // Attack is set in Start, so a weapon reading it before this Start runs would see 0.
        Attack = 1;
        animator = GetComponent<Animator>();
       
    }

    public int Attack { get; set; }
    void Update()
    {
        if (Atting)
            return;
        if (player.transform.position.x - gameObject.transform.position.x < 0)
        {
            gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
        if(Vector3.Distance(gameObject.transform.position,
            player.transform.position)<=0.7)
        {
            if(!onedo)
            {
                onedo = true;
                Atting = true;
                animator.SetTrigger("Att");
                StartCoroutine(Wait_Time_Stop());
            }
            return;
        }
        animator.SetBool("Run", true);
        gameObject.transform.position = Vector3.MoveTowards(
            gameObject.transform.position, player.transform.position,
            timeline.deltaTime * speed);
    }
    /// <summary>
    /// This wait uses Unity's scaled time, not the Chronos timeline used for walking.
    /// </summary>
    IEnumerator Wait_Time_Stop()
    {
        yield return new WaitForSeconds(1f);
        onedo = false;
        Atting = false;
    }
    public void Set_Atting()
    {
       
    }
    IEnumerator Injurd_Dododo()
    {

        yield return new WaitForSeconds(0.08f);
        material.SetFloat("_FlashAmount", 1f);
        yield return new WaitForSeconds(0.01f);
        material.SetFloat("_FlashAmount", 0f);

        if (Heath <= 0)
        {
            Destory_Enemy();
        }
    }
    public void Injurd(int num,bool isCard)
    {
        Heath -= num;
        // Each health point is worth 0.275 of scale, so 10 health gives 2.75 and a hit of 3 gives
        // 1.925. The Huanchong bar tweens over 0.5 s against 0.3 s, so it trails the main bar.
        XueTiao.GetComponent<RectTransform>().DOScaleX(0.275f * Heath, 0.3f);
        Huanchong.GetComponent<RectTransform>().DOScaleX(0.275f * Heath, 0.5f);
        StartCoroutine(Injurd_Dododo());
    }
    public void Destory_Enemy()
    {
        // Boss death opens the exit and ends the manager's shadow phases.
        Total.total.Emeny_num++;
        // DoTizi reveals the exit. Clearing Now_fall stops Fall_manger from starting more shadow
        // phases.
        GO_Next.Go_next.DoTizi();
        FindObjectOfType<Fall_manger>().Now_fall =false;
        XueTiao.transform.parent.DOScaleX(0, 0.5f);
        Destroy(gameObject);
    }
}
