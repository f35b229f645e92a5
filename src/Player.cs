/*
 * Controls the player's combat state: health and hit handling, a shield with limited block
 * charges, weapon and defence stance switching, and three timed power-ups. Every frame setLine
 * casts six short rays around the body and stores the results in public hit fields for other code
 * to read. CanInjurd is a shared invulnerability flag written by the hit flash, the power-ups and
 * the three-second grace, and each of them restores it with the others in mind. Each power-up
 * counts down once per second in a coroutine, then calls its own method with false to undo itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    #region 玩家动作参数
    public Animator Player_Anim;
    #endregion

    #region 颜色闪动参数
    //材质
    private Material material;
    #endregion

    #region 无敌盾参数
    /// <summary>
    /// Number of hits the shield still absorbs. Each blocked hit uses one charge and deals no
    /// damage.
    /// </summary>
    public int Dont_Injure_num;
    #endregion

    #region 武器切换参数
    public SpriteRenderer weaspon_rand;
    public Sprite[] Weaspons;
    #endregion

    #region 防御与攻击切换参数
    //防御盾
    public GameObject Dun;
    //武器
    public GameObject Weaspon;
    //盾牌材质
    public Material DunMaterial;
    #endregion
    public void Set_Weapon(int index)
    {
        weaspon_rand.sprite = Weaspons[index];
    }
    //防御切换
    public void Set_D(bool see)
    {
        // Defence mode moves the weapon to the other side of the body and records the stance in
        // Game_Manger.
        if (see)
        {
            Weaspon.transform.localPosition = new Vector3(-0.27f, -0.031f, 0);
            Game_Manger.game_Manger.Now_Dun = true;
        }
        else
        {
            Weaspon.transform.localPosition = new Vector3(0.321f, -0.068f, 0);
            Game_Manger.game_Manger.Now_Dun = false;
        }
        Dun.SetActive(see);
        
    }
    //攻击动作切换
    public void Att_Set_False()
    {
        Player_Anim.SetBool("Att", false);
    }
    //防御动作切换
    public void DunAtt_Set_False()
    {
        Player_Anim.SetBool("DunAtt", false);
    }
    #region 人物判定
    public int Heath = 3;
    public bool CanInjurd = true;
    #endregion
    public static Player Instace;
    #region 地面检测
    [Header("配置参数")]
    public LayerMask layer;
    public RaycastHit2D lfoot;
    public RaycastHit2D rfoot;
    public RaycastHit2D lbody;
    public RaycastHit2D rbody;
    public RaycastHit2D LUbody;
    public RaycastHit2D RUbody;
    public bool teett;
    public GameObject End_Pael;
    #endregion

    #region 特殊武器时间
    ///金刚不坏
    public int tank_Time=30;
    public Text TankeTime;
    public GameObject Tanke_image;
    public bool Is_Tank;
    //减速
    public Text Timelow_text;
    public GameObject Timelow_image;
    private int timeLow;
    //无忧无虑
    public Text Nojury_Time;
    public GameObject Nojury_image;
    private int Nojury_times;
    #endregion
    private void Awake()
    {
        Instace = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        material = GetComponent<SpriteRenderer>().material;
        DunMaterial = Dun.GetComponent<SpriteRenderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        setLine();
        
        
    }
    public void setLine()
    {
        float High = transform.localScale.y;
        Vector2 rayDiractionvertical = new Vector2(0, High);//垂直方向
        float Wide = transform.localScale.x;
        Vector2 rayDiractionhorizontal = new Vector2(Wide, 0);//水平方向
        // Offsets are added in world units and ignore the player's scale. The foot rays use the
        // scale's y as their direction, the body rays use fixed directions, and every ray is 0.1
        // long.
        lfoot = Raycast(new Vector2(0.2f, -0.55f), rayDiractionvertical, 0.1f, layer);
        rfoot = Raycast(new Vector2(-0.2f, -0.55f), rayDiractionvertical, 0.1f, layer);
        lbody = Raycast(new Vector2(0.5f, 0f), Vector2.left, 0.1f, layer);
        rbody = Raycast(new Vector2(-0.4f, 0f), Vector2.right, 0.1f, layer);
        LUbody = Raycast(new Vector2(-0.2f, 0.46f), Vector2.up, 0.1f, layer);
        RUbody = Raycast(new Vector2(0.2f, 0.46f), Vector2.up, 0.1f, layer);
    }
    //射线方法
    RaycastHit2D Raycast(Vector2 offset, Vector2 rayDiraction, float length, LayerMask layer)
    {
        Vector2 pos = transform.position;

        RaycastHit2D hit = Physics2D.Raycast(pos + offset, rayDiraction, length, layer);

        // Rays draw red on a hit and green otherwise, for debugging in the editor.
        Color color = hit ? Color.red : Color.green;

        Debug.DrawRay(pos + offset, rayDiraction * length, color);

        return hit;
    }



    public void Set_False()
    {
        print("执行了啊");
        teett = false;
    }

    /// <summary>
    /// 受伤
    /// </summary>
    /// <param name="Att"></param>
    public void Injurd(int Att)
    {
        if (!CanInjurd)
            return;
        // Shield charges are spent before health. With 2 charges, the next two hits only flash the
        // shield and play sound 0.
        if (Dont_Injure_num > 0)
        {
            Dont_Injure_num--;
            StartCoroutine(Injurd_Dun_Dododo());
            Music_Ctrl.music.Player_Music(0);
            return;
        }
        // A real hit drops the defence stance and shakes the camera, then lowers health and
        // updates the UI. With Heath 3 and Att 1, the UI shows 2.
        Set_D(false);
        Camera_Ctrl.ShakeFor(0.09f,0.09f);
        Heath -= Att;
        View_manger.Instace.SetHeatd(Heath);
        StartCoroutine(Injurd_Dododo());
        // At zero or below, CanInjurd is cleared so no further hits register, and the game ends.
        if(Heath<=0)
        {
            CanInjurd = false;
            Game_Manger.game_Manger.End_Game();
        }
    }

    /// <summary>
    /// 无忧无虑
    /// </summary>
    public void NojuryThree()
    {
        CanInjurd = false;
        GetComponent<SpriteRenderer>().DOFade(0.5f, 0.3f);
        StartCoroutine(Wait_three_No());
    }

    IEnumerator Wait_three_No()
    {
        yield return new WaitForSeconds(3f);
        // Damage is turned back on only if neither the tank nor the no-injury power-up is running,
        // so this grace period does not end them early.
        CanInjurd = !Is_Tank && !Nojury_image.activeSelf;
        GetComponent<SpriteRenderer>().DOFade(1, 0.3f);
    }
    IEnumerator Injurd_Dododo()
    {
        // Three flashes of 0.16 s each give about 0.48 s of invulnerability after every hit.
        CanInjurd = false;
        for (var i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(0.08f);
            material.SetFloat("_FlashAmount", 1);
            yield return new WaitForSeconds(0.08f);
            material.SetFloat("_FlashAmount", 0);
        }
        // A dead player stays invulnerable.
        CanInjurd = Heath > 0;
    }

    IEnumerator Injurd_Dun_Dododo()
    {
        yield return new WaitForSeconds(0.08f);
        DunMaterial.SetFloat("_FlashAmount", 1);
        yield return new WaitForSeconds(0.08f);
        DunMaterial.SetFloat("_FlashAmount", 0);
    }

    /// <summary>
    /// 进入金钟罩状态
    /// </summary>
    public void doTank(bool t=true)
    {
        if (t)
        {
            transform.DOScale(new Vector3(3, 3, 3), 1);
            CanInjurd = false;
            // As a trigger the collider no longer blocks movement, and OnTriggerEnter2D damages
            // the enemies it touches.
            GetComponent<BoxCollider2D>().isTrigger = true;
            Is_Tank = true;
            // The duration resets to 30 s each time the tank starts.
            tank_Time = 30;
            Tanke_image.SetActive(true);
            TankeTime.text = tank_Time + "";
            StartCoroutine(Time_Dount());
        }
        else
        {
            transform.DOScale(new Vector3(1, 1, 1), 0.5f);
            CanInjurd = true;
            GetComponent<BoxCollider2D>().isTrigger = false;
            Tanke_image.SetActive(false);
            Is_Tank = false;
        }
        
    }

    public void doTime_Low(bool t=true)
    {
        if (t)
        {
            // Slows time for 60 s. Turning it off clears ShaLou, restores normal time and sets
            // Nor_mal_time to 1.
            Time_manger.time_Manger.Time_Low(true);
            timeLow = 60;
            Timelow_image.SetActive(true);
            Timelow_text.text = timeLow + "";
            StartCoroutine(Time_Low());
        }
        else
        {
            Time_manger.time_Manger.ShaLou = false;
            Time_manger.time_Manger.Time_Normal();
            Time_manger.time_Manger.Nor_mal_time = 1;
            Timelow_image.SetActive(false);
        }
    }

    public void doNoJury_Time_Low(bool t = true)
    {
        if (t)
        {
            Time_manger.time_Manger.Time_Low(true);
            Nojury_times = 80;
            Nojury_image.SetActive(true);
            CanInjurd = false;
            Nojury_Time.text = Nojury_times + "";
            StartCoroutine(NoJure_Time_Low());
        }
        else
        {
            CanInjurd = true;
            Nojury_image.SetActive(false);
            // Ending the no-injury power-up also ends the slowdown it started.
            doTime_Low(false);
        }

    }

    IEnumerator Time_Dount()
    {
        // Runs exactly 30 one-second waits, updating the label on each tick, then reverts the tank
        // state.
        for (var i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(1f);
            tank_Time-=1;
            TankeTime.text = tank_Time + "";
        }
        doTank(false);
    }

    IEnumerator Time_Low()
    {
        for (var i = 0; i < 60; i++)
        {
            yield return new WaitForSeconds(1f);
            timeLow -= 1;
            Timelow_text.text = timeLow + "";
        }
        doTime_Low(false);
    }

    IEnumerator NoJure_Time_Low()
    {
        for (var i = 0; i < 80; i++)
        {
            yield return new WaitForSeconds(1f);
            Nojury_times -= 1;
            Nojury_Time.text = Nojury_times + "";
        }
        doNoJury_Time_Low(false);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(Is_Tank&& collision.tag.Equals("Emeny"))
        {
            // In tank mode an enemy it touches loses 1 health as a card hit. For Normal_Enemy, a
            // card hit means no knockback.
            collision.GetComponent<Enemy>().Injurd(1, true);
        }
    }
}
