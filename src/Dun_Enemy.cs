/*
 * Shielded melee enemy that, once activated, faces and walks toward the player on its Chronos
 * timeline and attacks within one unit. Non-card hits from the front land on the shield and count
 * Dun_num down until the shield object is destroyed. Card hits and hits from behind reduce Heath
 * instead. Two coroutines flash the sprite or shield material and show the matching bars.
 * Destory_Enemy may queue a new card, counts the kill and spawns Over.
 */
using System.Collections;
using System.Collections.Generic;
using Chronos;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Dun_Enemy : MonoBehaviour, Enemy
{


    public bool doThis = false;
    public GameObject Player;
    Chronos.Timeline timeline;

    public bool CanMove = true;

    public Animator animator;

    public Material material;
    public Material dunmat;

    public int At;
    public int Heath;

    public int Attack { get; set; }
    public Image back;
    public Image boold;
    public Image boold_huanchong;

    /// <summary>
    /// Injurd_Dun indexes 0 to 2, so at least three shield bar images are needed.
    /// </summary>
    public Image[] dun;
    public GameObject Over;
    public GameObject Dun;

    void Awake()
    {

        Attack = At;


    }
    void Start()
    {
        Player = FindObjectOfType<Player>().gameObject;
        timeline = GetComponent<Chronos.Timeline>();
        animator = GetComponent<Animator>();

        this.material = GetComponent<SpriteRenderer>().material;
        dunmat = Dun.GetComponent<SpriteRenderer>().material;
    }
    public bool NowDun = true;
    /// <summary>
    /// Frontal hits the shield absorbs; starting at 10, the tenth blocked hit breaks it.
    /// </summary>
    public int Dun_num = 10;

    public bool CanInjurd = true;
    /// <summary>
    /// Card hits skip the shield and knockback. For other hits, the enemy is facing the player when
    /// its x scale sign matches the player's side, for example scale 0.83 with the player at larger
    /// x. An intact shield then absorbs the hit with no health loss or knockback.
    /// </summary>
    public void Injurd(int Att, bool isCard)
    {
        if (!CanInjurd)
        {
            return;
        }


        if (isCard)
        {
            Heath -= Att;
            StartCoroutine(Injurd_Dododo());
            return;
        }
        else
        {
            if ((gameObject.transform.localScale.x > 0 && Player.transform.position.x - transform.position.x > 0) ||
                  (gameObject.transform.localScale.x < 0 && Player.transform.position.x - transform.position.x < 0))
            {

                if (NowDun)
                {
                    StartCoroutine(Injurd_Dun());
                    Dun_num--;
                    return;
                }
            }
            Heath -= Att;
            StartCoroutine(Injurd_Dododo());
        }

        // Knockback lasts 0.3 s with movement locked. While the shield is still up, meaning the
        // hit came from behind, it moves along its facing by its x scale; otherwise it moves the
        // opposite way.
        CanMove = false;
        if (isCard == false && NowDun)
        {
            gameObject.transform.DOMoveX(gameObject.transform.position.x + 1 * gameObject.transform.localScale.x, 0.3f).OnComplete(delegate
            {
                CanMove = true;
            });
        }
        if (isCard == false && NowDun == false)
        {
            gameObject.transform.DOMoveX(gameObject.transform.position.x - 1 * gameObject.transform.localScale.x, 0.3f).OnComplete(delegate
            {
                CanMove = true;
            });
        }

    }
    IEnumerator Injurd_Dododo()
    {

        boold.DOFade(1, 0.01f);
        boold_huanchong.DOFade(1, 0.01f);
        back.DOFade(1, 0.01f);


        // After a 0.08 s delay the flash lasts 0.01 s. The bars grow 0.003 in x scale, with the
        // buffer bar taking twice as long, and all three then fade over 5 s. The enemy is
        // destroyed about 0.09 s after the fatal hit.
        yield return new WaitForSeconds(0.08f);
        material.SetFloat("_FlashAmount", 1f);


        yield return new WaitForSeconds(0.01f);
        material.SetFloat("_FlashAmount", 0f);
        boold.GetComponent<RectTransform>().DOScaleX(boold.GetComponent<RectTransform>().localScale.x + (0.003f), 0.1f);
        boold_huanchong.GetComponent<RectTransform>().DOScaleX(boold_huanchong.GetComponent<RectTransform>().localScale.x + (0.003f), 0.2f).OnComplete(delegate
         {
             boold.DOFade(1, 0.0f);
             boold_huanchong.DOFade(1, 0.0f);
             back.DOFade(1, 0.0f);
             boold.DOFade(0, 5f);
             boold_huanchong.DOFade(0, 5f);
             back.DOFade(0, 5f);
         });

        if (Heath <= 0)
        {
            Destory_Enemy();
        }


    }

    IEnumerator Injurd_Dun()
    {




        dun[0].DOFade(1, 0.01f);
        dun[1].DOFade(1, 0.01f);
        dun[2].DOFade(1, 0.01f);


        yield return new WaitForSeconds(0.08f);
        dunmat.SetFloat("_FlashAmount", 1f);


        yield return new WaitForSeconds(0.05f);
        dunmat.SetFloat("_FlashAmount", 0f);
        dun[2].GetComponent<RectTransform>().DOScaleX(dun[2].GetComponent<RectTransform>().localScale.x + (0.0006f), 0.1f);
        dun[1].GetComponent<RectTransform>().DOScaleX(dun[1].GetComponent<RectTransform>().localScale.x + (0.0006f), 0.2f).OnComplete(delegate
         {
             dun[2].DOFade(1, 0);
             dun[1].DOFade(1, 0);
             dun[0].DOFade(1, 0);
             dun[2].DOFade(0, 6);
             dun[1].DOFade(0, 6);
             dun[0].DOFade(0, 6);
         });

        // Injurd decremented Dun_num right after starting this coroutine, so after the yields this
        // check sees the new count.
        if (Dun_num <= 0)
        {
            NowDun = false;
            dun[0].gameObject.SetActive(false);
            dun[1].gameObject.SetActive(false);
            dun[2].gameObject.SetActive(false);
            Destroy(Dun.gameObject);
        }
    }
    public void DO_True()
    {
        doThis = true;
    }



    void Update()
    {
        if (Player == null)
        {
            return;
        }
        if (!doThis)
        {
            return;
        }
        if (CanMove == false)
        {
            return;
        }

        // Turning is blocked while invulnerable or during an attack, until Wait_Time or
        // Can_Trun_Set_True restores Can_Trun.
        if (Player.transform.position.x - gameObject.transform.position.x < 0 && CanInjurd && Can_Trun)
        {
            gameObject.transform.localScale = new Vector3(-0.83f, 0.9f, 1);
        }
        else if (Player.transform.position.x - gameObject.transform.position.x >= 0 && CanInjurd && Can_Trun)
        {

            gameObject.transform.localScale = new Vector3(0.83f, 0.9f, 1);
        }


        // Inside one unit it attacks at most once per second; Wait_Time restores attacking,
        // turning and moving after 1 s.
        if (Vector3.Distance(gameObject.transform.position, Player.transform.position) <= 1 && CanInjurd)
        {
            if (CandoAtt)
            {
                CandoAtt = false;
                animator.SetTrigger("Att");
                StartCoroutine(Wait_Time());
                Can_Trun = false;
                CanMove = false;
            }
            return;
        }
        // timeline.deltaTime follows the Chronos timeline's time scale, so slowing that timeline
        // slows the approach.
        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, Player.transform.position, timeline.deltaTime * speed);
    }
    public float speed;

    public bool CandoAtt = true;
    public bool Can_Trun = true;
    IEnumerator Wait_Time()
    {
        yield return new WaitForSeconds(1);
        CandoAtt = true;
        Can_Trun = true;
        CanMove = true;
    }

    public void CanMove_emeny()
    {
        CanMove = true;
    }
    public void Can_Trun_Set_True()
    {
        Can_Trun = true;
    }

    /// <summary>
    /// A card is offered only when Card_Manger has no pending new card, and then with a 4 in 10
    /// chance, because Random.Range(0, 10) returns integers 0 to 9. The card type is picked
    /// uniformly from Scane_Mess's list.
    /// </summary>
    public void Destory_Enemy()
    {

        if (Card_Manger.Instance.New_Cardslist.Count == 0)
            if (Random.Range(0, 10) < 4)
            {
                List<Cards_Type> cardes = Scane_Mess.Instate.card_type_list;
                Card_Manger.Instance.Add_New_Card(gameObject, cardes[Random.Range(0, cardes.Count)].card_type);
            }
        Total.total.Emeny_num++;
        Instantiate(Over, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
   
}
