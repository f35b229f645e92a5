/*
 * Makes a ghost enemy that chases the player, stops within 2 units and opens a timed attack
 * window, and takes damage and dies. Movement runs on the Chronos timeline, so it follows this
 * object's time scale. During the attack window the ghost can be hurt and the global game speeds
 * are lowered; afterwards it becomes immune and half transparent. Injurd lowers Heath and starts a
 * short flash; the flash coroutine checks for death, restores normal game speeds and calls
 * Destory_Enemy. CanMove is the shared gate: Update does nothing while it is false, and the attack
 * window and the knockback tween each set it back to true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Chronos;
using DG.Tweening;
public class Emeny_Ghost : MonoBehaviour,Enemy
{
    public bool doThis;

    public bool CanMove=true;

    public GameObject Player;
    Timeline timeline;
    public Animator animator;

    public Material material;

    public int At;
    public int Heath;

    public bool Speed;
    public float speed;

    public int dir;

    public int Now_Type=1;
    public bool CanInjurd=true;
    public bool CandoAtt=true;

    public GameObject Over;
    private void Awake()
    {
        // Awake copies the inspector value At into the Attack property before any Start runs,
        // because the weapon child reads Attack through the Enemy interface.
        Attack = At;
    }
    void Start()
    {
        Player = FindObjectOfType<Player>().gameObject;

        timeline = GetComponent<Timeline>();

        animator=GetComponent<Animator>();
        material=GetComponent<SpriteRenderer>().material;
    }
    public void Injurd(int Att,bool isCard)
    {
        if (!CanInjurd)
            return;
        // Heath is not clamped and can go below zero; the death check happens in Injurd_Dododo
        // after the flash, about 0.09 s later.
        Heath -= Att;
        StartCoroutine(Injurd_Dododo());
        // Card hits skip knockback and leave CanMove as it was.
        if (!isCard)
        {
            CanMove = false;
           // Knockback moves x by minus the x scale, so a ghost facing right (scale 1) at x = 4
           // slides to x = 3 over 0.3 s, away from the side it faces.
           gameObject.transform.DOMoveX(gameObject.transform.position.x - 1f*gameObject.transform.localScale.x, 0.3f).
                OnComplete(() => { CanMove = true; });
        }
    }
    IEnumerator Injurd_Dododo()
    {
        yield return new WaitForSeconds(0.08f);
        material.SetFloat("_FlashAmount", 1f);
        yield return new WaitForSeconds(0.01f);
        material.SetFloat("_FlashAmount", 0f);
        if (Heath <= 0)
        {
            Total.total.Emeny_num++;
            Game_Manger.game_Manger.Add_Speed = Game_Manger.game_Manger.Nor_Add_Speed;
            Game_Manger.game_Manger.Speed = Game_Manger.game_Manger.NormSpeed;
            Destory_Enemy();
        }
    }
    IEnumerator Wait_Sleep_No()
    {
        yield return new WaitForSeconds(10f);
        animator.SetTrigger("Run");
        Speed = false;
        CanInjurd=true;
    }
    public void DO_True()
    {
        doThis = true;
    }

    public int Attack { get; set; }
    void Update()
    {
        if (Player == null)
            return;
        if (!CanMove)
            return;
        // Facing follows the player's side; dir is also used by the pulse tween in Wait_Time, so
        // the scale keeps its sign there.
        if (Player.transform.position.x - gameObject.transform.position.x < 0)
        {
            dir = -1;
            gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            dir = 1;
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }

        // Within 2 units the ghost stops moving. CandoAtt lets only one Wait_Time run at a time,
        // and CanMove false keeps Update returning early until Wait_Time ends.
        if (Vector3.Distance(gameObject.transform.position,
           Player.transform.position) <= 2f)
        {
            if (CandoAtt)
            {
                CandoAtt = false;
                StartCoroutine(Wait_Time());
                CanMove = false;
            }
            return;
        }
        gameObject.transform.position = Vector3.MoveTowards(
            gameObject.transform.position, Player.transform.position,
            timeline.deltaTime*speed);
    }

    IEnumerator Wait_Time()
    {
        Game_Manger.game_Manger.Add_Speed = Game_Manger.game_Manger.Low_add_Speed;
        Game_Manger.game_Manger.Speed = Game_Manger.game_Manger.Low_Speed;
        CanInjurd = true;
        GetComponent<SpriteRenderer>().DOFade(1f, 1f);
        // There are six pulses 1.2 s apart, so the window lasts about 7.2 s. Each pulse grows to
        // 1.1 and back over 1 s.
        for(int i=0;i<6;i++)
        {
            this.gameObject.transform.DOScale(new Vector3(1.1f*dir,1.1f,0), 0.5f).OnComplete(() => {
                gameObject.transform.DOScale(new Vector3(1f*dir, 1f, 0), 0.5f);
            });
               
            yield return new WaitForSeconds(1.2f);
        }
        // After the window the ghost is immune to damage and fades to half alpha until the next
        // attack.
        CanInjurd = false;
        GetComponent<SpriteRenderer>().DOFade(0.5f, 0.3f);
        CandoAtt = true;
        CanMove = true;
        Game_Manger.game_Manger.Add_Speed = Game_Manger.game_Manger.Nor_Add_Speed;
        Game_Manger.game_Manger.Speed = Game_Manger.game_Manger.NormSpeed;
    }

    public void CanMove_emeny()
    {
        CanMove = true;
    }
    public void Destory_Enemy()
    {
        // A card drops only when New_Cardslist is empty, and then with a 1 in 10 chance, because
        // Random.Range(0,10) returns 0 to 9 and only 0 passes.
        if(Card_Manger.Instance.New_Cardslist.Count==0)
        {
            if(Random.Range(0,10)<1)
            {
               var list= Scane_Mess.Instate.card_type_list;
               
                Card_Manger.Instance.Add_New_Card(
                    gameObject, list[Random.Range(0, list.Count)].
                                      card_type);
            }
        }
        Instantiate(Over, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
    
}
