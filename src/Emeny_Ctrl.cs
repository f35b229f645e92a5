/*
 * Declares the Enemy contract of an attack value and a hit handler, plus a basic enemy that
 * implements it. The enemy chases the player on its Chronos timeline, attacks within one unit and
 * is knocked back by non-card hits. At health 2 and at health 1 it sleeps for six seconds,
 * standing still and ignoring hits. Death may queue a new card before the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using Chronos;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public interface Enemy
{
    int Attack { get; set; }
    void Injurd(int att, bool isCard);
}



public class Emeny_Ctrl : MonoBehaviour, Enemy
{
    public int Now_Type = 1;

    public bool doThis = false;
    public GameObject Player;
    Chronos.Timeline timeline;

    public bool CanMove = true;

    public Animator animator;

    public Material material;

    public int At;
    public int Heath;

    public int Attack { get; set; }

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
    }

    public bool CanInjurd = true;
    /// <summary>
    /// Damage applies whenever CanInjurd is set. Non-card hits also push the enemy one unit
    /// opposite its facing over 0.3 s, with movement locked until the tween ends.
    /// </summary>
    public void Injurd(int Att, bool isCard)
    {
        if (!CanInjurd)
        {
            return;
        }
        Heath -= Att;
        StartCoroutine(Injurd_Dododo());
        if (isCard == false)
        {
            CanMove = false;
            gameObject.transform.DOMoveX(gameObject.transform.position.x - 1 * gameObject.transform.localScale.x, 0.3f).OnComplete(delegate
            {
                CanMove = true;
            });
        }

    }
    IEnumerator Injurd_Dododo()
    {


        yield return new WaitForSeconds(0.08f);
        material.SetFloat("_FlashAmount", 1f);


        yield return new WaitForSeconds(0.01f);
        material.SetFloat("_FlashAmount", 0f);


        // With Heath 3 and hits of 1, reaching 2 and then 1 each starts a sleep, and reaching 0
        // counts the kill and destroys the enemy. A Heath of 0 or below matches neither sleep
        // case.
        if (Heath <= 0)
        {
            Total.total.Emeny_num++;
            Destory_Enemy();
        }
        if (Heath == 2)
        {
            animator.SetTrigger("Sleep");
            StartCoroutine(Wait_Sleep_No());
            Speed = true;
            CanInjurd = false;
        }
        if (Heath == 1)
        {
            animator.SetTrigger("Sleep");
            StartCoroutine(Wait_Sleep_No());
            Speed = true;
            CanInjurd = false;
        }
    }
    /// <summary>
    /// After 6 s the Run trigger fires and Speed and CanInjurd are restored, so the enemy resumes
    /// chasing and can be hit again.
    /// </summary>
    IEnumerator Wait_Sleep_No()
    {
        yield return new WaitForSeconds(6);
        animator.SetTrigger("Run");
        Speed = false;
        CanInjurd = true;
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
        // Speed here is the bool sleep flag, separate from the float speed used for movement.
        if (Speed)
        {
            return;
        }
        if (Player.transform.position.x - gameObject.transform.position.x < 0 && CanInjurd)
        {
            gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }


        if (Vector3.Distance(gameObject.transform.position, Player.transform.position) <= 1 && CanInjurd)
        {
            if (CandoAtt)
            {
                CandoAtt = false;
                animator.SetTrigger("Att");
                StartCoroutine(Wait_Time());
                // After an attack, CanMove stays false until CanMove_emeny is called; Wait_Time
                // only restores CandoAtt.
                CanMove = false;
            }
            return;
        }
        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, Player.transform.position, timeline.deltaTime * speed);
    }
    public float speed;

    public bool CandoAtt = true;
    IEnumerator Wait_Time()
    {
        yield return new WaitForSeconds(1);
        CandoAtt = true;
    }


    public void CanMove_emeny()
    {
        CanMove = true;
    }

    public void Destory_Enemy()
    {
        // Uses the same card roll as the shielded enemy but at 3 in 10. The kill count is
        // incremented earlier, in Injurd_Dododo.
        if (Card_Manger.Instance.New_Cardslist.Count == 0)
            if (Random.Range(0, 10) < 3)
            {
                List<Cards_Type> cardes = Scane_Mess.Instate.card_type_list;
                Card_Manger.Instance.Add_New_Card(gameObject, cardes[Random.Range(0, cardes.Count)].card_type);
            }
        Destroy(gameObject);
    }
    public bool Speed;
}
