/*
 * Drives a mage enemy through a repeating cycle. It faces the player while idle; once its timer
 * passes 4 s it picks a random waypoint and moves there, and on arrival it triggers its attack
 * animation and resets the timer. A hit flashes the shader and knocks it back. It then either
 * dies, counting a kill in Total, or teleports to a random waypoint. Creat_Fire spawns a
 * three-shot spread aimed at the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Chronos;
using DG.Tweening;
public class mage_Enemy : MonoBehaviour,Enemy
{
    public bool doThis;
    public bool CanMove = true;
    public int Now_Type = 1;
    public GameObject Player;
    Timeline timeline;//时间操作类加那就
    public Animator animator;
    public Material material;
    public int At;
    public int Heath;
    public GameObject all_pos;
    public Transform[] trs;
    public Transform Creat_pos;
    public float speed;
    public bool Now_move;
    public float time;
    public int Move_type;
    public bool CanInjurd = true;
    bool is_true;
    public bool CandoAtt = true;
    public GameObject Fire;
    /// <summary>
    /// Attack is copied from the inspector value At here, so it is set before any Start runs.
    /// </summary>
    void Awake()
    {
        Attack = At;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The waypoints are the direct children of the scene object with this name, taken in
        // sibling order.
        all_pos = GameObject.Find("法师移动位置");
        Player = FindObjectOfType<Player>().gameObject;
        timeline = this.GetComponent<Timeline>();
        animator = this.GetComponent<Animator>();
        material = this.GetComponent<SpriteRenderer>().material;
        trs = new Transform[all_pos.transform.childCount];
        for (int i = 0; i < trs.Length; i++)
        {
            trs[i] = all_pos.transform.GetChild(i);
        }
    }
    /// <summary>
    /// Hits are ignored while CanInjurd is false. Card hits (isCard true) skip the knockback, so
    /// CanMove stays false until CanMove_emeny is called.
    /// </summary>
    public void Injurd(int Att, bool isCard)//受到的伤害
    {
        if (CanInjurd == false)
        {
            return;//无敌时间 加把牌
        }
        Heath = Heath - Att;//血量减去伤害
        StartCoroutine(Injurd_Dododo());//进入携程 设置shader
        CanMove = false;
        if (isCard == false)//手牌效果不能执行
        {
            // Knockback shifts x by minus the facing scale over 0.3 s. Example: facing right
            // (scale 0.83) at x = 5, it ends at 4.17, away from where it faces.
            this.gameObject.transform.DOMoveX(this.gameObject.transform.position.x - 1 * this.gameObject.transform.localScale.x, 0.3F).OnComplete(() => {//不是卡牌击飞远离玩家
                CanMove = true;
            });
        }
    }
    /// <summary>
    /// Flashes for 0.01 s after a 0.08 s delay, then checks health, so death is handled only after
    /// the flash.
    /// </summary>
    IEnumerator Injurd_Dododo()
    {
        yield return new WaitForSeconds(0.08f);
        material.SetFloat("_FlashAmount", 1);
        yield return new WaitForSeconds(0.01f);
        material.SetFloat("_FlashAmount", 0);
        if (Heath <= 0)
        {//进入这里需要判断死活
            Destory_Enemy();//销毁还是加那就
        }
        else
        {
            // A surviving mage teleports to a random waypoint instead of staying in place.
            this.transform.position = trs[Random.Range(0, trs.Length)].position;
        }
    }
    public void DO_True()
    {
        doThis = true;
    }
    public int Attack { get ; set ; }
    // Update is called once per frame
    void Update()
    {
        // The sign of the X scale flips the sprite. Idle, it faces the player; while moving, it
        // faces the target waypoint.
        if (Now_move == false)
        {
            if (Player.transform.position.x - this.gameObject.transform.position.x < 0)
            {
                this.gameObject.transform.localScale = new Vector3(-0.83f, 0.9f, 1);//重新设置放向
            }
            else
            {
                this.gameObject.transform.localScale = new Vector3(0.83f, 0.9f, 1);//重新设置放向
            }
        }
        else
        {
            if (trs[Move_type].transform.position.x - this.gameObject.transform.position.x < 0)
            {
                this.gameObject.transform.localScale = new Vector3(-0.83f, 0.9f, 1);//重新设置放向
            }
            else
            {
                this.gameObject.transform.localScale = new Vector3(0.83f, 0.9f, 1);//重新设置放向
            }
        }
        // Arrival within 1 unit ends the trip and resets time. It also clears is_true so the next
        // trip picks a new waypoint.
        if (Now_move == true && Vector3.Distance(trs[Move_type].position, this.gameObject.transform.position) <= 1)
        {
            Now_move = false;
            time = 0;
            is_true = false;
           
            animator.SetTrigger("Att");
            StartCoroutine(Wait_Time());

        }
        // The timer uses global Time.deltaTime while movement uses the timeline. The timer keeps
        // running during a trip, so once it passes 4 the move continues every frame until arrival.
        time += Time.deltaTime;
        if (time >= 4)//移动计时且没有达到目标点
        {
            Now_move = true;
            // Latches the chosen waypoint so it stays fixed for the whole trip.
            if (is_true==false)
            {
                
                Move_type = Random.Range(0, trs.Length);
                is_true = true;
            }
            this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, trs[Move_type].position, timeline.deltaTime * speed);
        }

    }
    /// <summary>
    /// Sets CandoAtt back to true 1 s after arriving.
    /// </summary>
    IEnumerator Wait_Time()
    {
        yield return new WaitForSeconds(1f);
        CandoAtt = true;
    }
    /// <summary>
    /// 移动函数
    /// </summary>
    public void CanMove_emeny()
    {
        CanMove = true;
    }
    /// <summary>
    /// Three shots at the aim angle and ±10°, offset 1 unit up and down. The -90 is there because
    /// fireballs (Fire_Move) travel along local up.
    /// </summary>
    public void Creat_Fire()
    {
        GameObject obj = Instantiate(Fire, this.gameObject.transform.position, Quaternion.identity);
        GameObject obj1= Instantiate(Fire, this.gameObject.transform.position, Quaternion.identity);
        GameObject obj2 = Instantiate(Fire, this.gameObject.transform.position, Quaternion.identity);
        Vector2 v = Player.transform.position - transform.position;
        // Example: with the player straight above, Atan2 gives 90°, so the angle is 0 and the
        // centre shot needs no rotation.
        float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg - 90;
        obj.transform.rotation = Quaternion.AngleAxis(angle, transform.forward);
        obj.transform.position = Creat_pos.position;

        obj1.transform.rotation = Quaternion.AngleAxis(angle+10, transform.forward);
        obj1.transform.position = Creat_pos.position+new Vector3(0,1,0);
        obj2.transform.rotation = Quaternion.AngleAxis(angle-10, transform.forward);
        obj2.transform.position = Creat_pos.position + new Vector3(0, -1, 0);
    }
    public void Destory_Enemy()
    {
        // The kill counter goes up before the object is destroyed.
        Total.total.Emeny_num++;
        Destroy(this.gameObject);
    }
}
