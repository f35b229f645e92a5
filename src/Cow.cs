/*
 * Runs one enemy that chases the player, charges when close and takes damage. Update turns it
 * toward the player and moves it using Chronos timeline time. Within 2 units it stops, waits one
 * second in Wait_Time_one, then dashes to the player with its collider set as a trigger so that
 * OnTriggerEnter2D deals damage. Wait_Time restores the collider and movement a second after the
 * dash. Injurd lowers health, flashes the sprite, knocks the enemy back unless the hit came from a
 * card and may drop a card.
 */
using System.Collections;
using System.Collections.Generic;
using Chronos;
using DG.Tweening;
using UnityEngine;

public class Cow : MonoBehaviour,Enemy
{
	public bool doThis;
	public GameObject Player;
	private Timeline timeline;
	public Animator animator;
	public Material material;
	public int At;
	public int Heath;
	public BoxCollider2D boxcoll;
	public bool Is_Main_Ctiy;
	public int type;
	public GameObject Over;
	public int Attack { get; set; }
	public bool CanMove = true;
	public int Now_Type = 1;
	public bool CanInjurd = true;
	public bool CandoAtt = true;
	float defaultspeed;
	public float speed;
	public bool IsAtt;
	public float NowSpeed;
	private void Awake()
    {
		// Attack, the value the player receives in OnTriggerEnter2D, is copied from the inspector
		// field At.
		Attack = At;
		defaultspeed = speed;
	}
	void Start()
    {
		Player = FindObjectOfType<Player>().gameObject;
		timeline = GetComponent<Timeline>();
		animator = GetComponent<Animator>();
		animator.SetBool("Run", true);
		material = GetComponent<SpriteRenderer>().material;
	}
	public void Injurd(int Att,bool isCard)
	{
		if (!CanInjurd)
			return;
		this.Heath -= Att;
		StartCoroutine(Injurd_Dododo());
		if (!isCard)
		{
			CanMove = false;
			// Knockback moves one unit against the facing sign. For example, with x at 5 and
			// localScale.x at 0.83 the target is 4.17, which is away from a player on the right.
			this.transform.gameObject.transform.DOMoveX
		   (this.gameObject.transform.position.x - 1 * this.gameObject.transform.localScale.x,
		   0.3f,false).OnComplete(()=> { CanMove = true; });
		}
		// A card drops only when New_Cardslist is empty, with a 1-in-10 chance because the integer
		// Random.Range(0,10) yields 0 to 9.
		if (Card_Manger.Instance.New_Cardslist.Count == 0 && Random.Range(0,10) < 1)//随机掉落卡牌
        {
			List<Cards_Type> card_Types = Scane_Mess.Instate.card_type_list;
			Card_Manger.Instance.Add_New_Card(this.gameObject,card_Types[Random.Range(0,card_Types.Count)].card_type);
		}
	}
	IEnumerator Injurd_Dododo()
    {
        yield return new WaitForSeconds(0.08f);
		material.SetFloat("_FlashAmount",1);
		yield return new WaitForSeconds(0.01f);
		material.SetFloat("_FlashAmount", 0);
		
		// Health is checked here and not in Injurd, so the enemy is destroyed only after the flash
		// has played.
		if (Heath <= 0)
		{
			Destory_Enemy();
		}
        
    }
    public void DO_True()
	{
		doThis = true;
	}
    void Update()
	{
		if (this.Player == null)
			return;
		if (!CanMove)
			return;
		// Flipping localScale.x to face the player also sets the knockback direction used in
		// Injurd.
		if (Player.transform.position.x - this.gameObject.transform.position.x < 0 && CanInjurd)
		{
			this.gameObject.transform.localScale = new Vector3(-0.83f,0.9f,1);
		}	
		else
			this.gameObject.transform.localScale = new Vector3(0.83f, 0.9f, 1);
		// CandoAtt is cleared at the start of a charge, so no second charge starts until Wait_Time
		// sets it again.
		if (Vector3.Distance(this.gameObject.transform.position,Player.transform.position) <= 2 && CanInjurd)
		{
			if (CandoAtt)
			{
				animator.SetBool("Run", false);
				CandoAtt = false;
				StartCoroutine(Wait_Time_one());
				CanMove = false;
			}
			return;
		}
		// Using timeline.deltaTime means a slowed Chronos timeline also slows the chase.
		this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position,Player.transform.position,timeline.deltaTime * speed);
	}
	IEnumerator Wait_Time()
    {
        yield return new WaitForSeconds(1f);
		this.boxcoll.isTrigger = false;
		CandoAtt = true;
		CanInjurd = true;
		animator.SetBool("Run", true);
		CanMove = true;
	}
	IEnumerator Wait_Time_one()
    {
        yield return new WaitForSeconds(1f);
		// As a trigger, the collider passes through the player during the dash and fires
		// OnTriggerEnter2D instead of blocking.
		this.boxcoll.isTrigger = true;
		animator.SetTrigger("Att");
		this.transform.DOMove(Player.transform.position,0.5f).OnComplete(()=> { StartCoroutine(Wait_Time()); });
	}
	public void CanMove_emeny()
    {
		CanMove = true;
    }
	public void Destory_Enemy()
    {
        if (Is_Main_Ctiy && type == 0)
        {
			GetComponent<Teach>().Do_Die();
        }
		if (Is_Main_Ctiy && type == 1)
        {
			Teaching_Take.Instace.DoTake5();
        }
		Total.total.Emeny_num++;
		Instantiate(Over,transform.position,Quaternion.identity);
		Destroy(this.gameObject);
	}
	private void OnTriggerEnter2D(Collider2D collision)
    {
		if(collision.tag.Equals("Player")
			&& collision.GetComponent<Player>() != null)
        {
			collision.gameObject.GetComponent<Player>().Injurd(this.gameObject.GetComponent<Enemy>().Attack);
        }
       
    }
}
