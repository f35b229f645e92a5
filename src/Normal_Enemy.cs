/*
 * Drives a melee enemy that, once DO_True activates it, walks toward the player on a Chronos
 * timeline and attacks within one unit. When hit it flashes, is knocked back and may drop a new
 * card. Update, the hit handler and the coroutines share the flags CanMove, CandoAtt and
 * CanInjurd. The flash coroutine checks for death and calls Destory_Enemy, which counts the kill,
 * spawns Over and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Chronos;
public class Normal_Enemy : MonoBehaviour,Enemy
{

    public bool CanMove = true;
    public bool doThis=false;
    public GameObject Player;
    public int Now_Type = 1;
    private Timeline timeline;
    public Animator animator;
    public Material material;
    public int At;
    public int Heath;
    public bool Is_Main_Ctiy = false;
    public bool CanInjurd = true;
    public int type = 0;
    public bool CandoAtt = true;
    public GameObject Over;
    public float speed;
    private void Awake()
    {
        // The Attack property takes the inspector value At here, before Start runs.
        Attack = At;
    }
    void Start()
    {
        Player = FindObjectOfType<Player>().gameObject;
        timeline = GetComponent<Timeline>();
        animator = GetComponent<Animator>();
        material=GetComponent<SpriteRenderer>().material;
    }

    /// <summary>
    /// 受伤
    /// </summary>
    /// <param name="Att"></param>
    public void Injurd(int Att, bool isCard)
    {
        if (!CanInjurd)
            return;
        Heath -= Att;
        StartCoroutine(Injurd_Dododo());
        // Only non-card hits stop the enemy, knock it back and restore CanMove after 0.3 s.
        if (!isCard)
        {
            CanMove = false;
            // localScale.x is 0.83 or -0.83 depending on which way the enemy faces the player, so
            // this pushes it 0.83 units away. An enemy at x 5 facing right ends at x 4.17.
            gameObject.transform.DOMoveX(gameObject.transform.position.x - 1f * gameObject.transform.localScale.x, 0.3f).OnComplete(
                () =>
                {
                    CanMove = true;
                }
                );
        }
        
        if (Is_Main_Ctiy)
            return;

        // A drop needs no pending new cards and a 1 in 10 roll, because the integer
        // Random.Range(0, 10) returns 0 to 9.
        if (Card_Manger.Instance.New_Cardslist.Count == 0 && Random.Range(0, 10) < 1)
        {
            List<Cards_Type> list = Scane_Mess.Instate.card_type_list;
            Card_Manger.Instance.Add_New_Card(gameObject, list[Random.Range(0, list.Count)].card_type);
        }
    }
    IEnumerator Injurd_Dododo()
    {
        yield return new WaitForSeconds(0.08f);
        material.SetFloat("_FlashAmount", 1);
        yield return new WaitForSeconds(0.01f);
        material.SetFloat("_FlashAmount", 0);
        // Death is checked only after the flash ends, about 0.09 s after the hit.
        if (Heath <= 0)
        {
            Destory_Enemy();
        }
        
    }

    public void DO_True()
    {
        doThis = true;
    }

    public int Attack { get; set; }

    // Update is called once per frame
    void Update()
    {
        if (Player == null)
            return;
        if (!doThis)
            return;
        if (!CanMove)
        {
            return;
        }
        // A negative x scale mirrors the sprite so it faces a player on its left.
        if (Player.transform.position.x - gameObject.transform.position.x < 0 && CanInjurd)
        {
            gameObject.transform.localScale = new Vector3(-0.83f, 0.9f,1);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(0.83f, 0.9f, 1);
        }
        if(Vector3.Distance(gameObject.transform.position, Player.transform.position) <= 1f&&CanInjurd)
        {
            if (CandoAtt)
            {
                CandoAtt = false;
                animator.SetTrigger("Att");
                StartCoroutine(Wait_Time());
                // After an attack, CanMove stays false until CanMove_emeny or a finished knockback
                // sets it back to true.
                CanMove = false;
            }
            return;
        }
        // timeline.deltaTime follows this object's Chronos timeline, so time effects on that
        // timeline change the walking speed.
        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, Player.transform.position, timeline.deltaTime*speed);

        //移动
    }

    IEnumerator Wait_Time()
    {
        yield return new WaitForSeconds(1f);
        CandoAtt = true;
    }
    public void CanMove_emeny()
    {
        CanMove = true;
    }
    //敌人死亡判断
    public void Destory_Enemy()
    {
        if (Is_Main_Ctiy&&type==0)
        {
            GetComponent<Teach>().Do_Die();
        }
        if (Is_Main_Ctiy && type == 1)
        {
            Teaching_Take.Instace.DoTake5();
        }
            Total.total.Emeny_num++;
        Instantiate(Over, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
