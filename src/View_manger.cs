/*
 * Runs the in-game HUD: Start wires the music, attack, sprint, pause, exit and continue buttons,
 * and public methods update the health and level readouts. In the main city the attack button also
 * acts as an interact key: the static flags on Player_main_Ctiy and ranking decide which panel
 * opens, and Hidden_UI(false) hides the joystick, attack and sprint controls while it is open. The
 * mute state is stored through Save as 1 or 0 and read back by Cheak_Music. Awake puts the
 * instance in Instace so it can be reached statically.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
public class View_manger : MonoBehaviour
{
    public Button Att_button;
    /// <summary>
    /// Sprint cooldown gate: the sprint button clears it on press, and it is set back only when the
    /// 1.5 s fill drain finishes.
    /// </summary>
    public bool Can_Jump=true;
    public Button Move_button;
    public GameObject Player_gameobj;
    public bool isMainCtiy;
    public Text Heath;
    public GameObject Take_Panel;
    public Transform[] trs;//拿东西时候的路径
    public Button Main_button;
    public Button Stop_Button;//暂停
    public Button Music_button;
    public Sprite[] stop_sprite;
    public Sprite[] music_sprite;
    public bool Stop;
    public bool Music = true;//是否播放背景音乐
    public GameObject ZTPanel;
    public Button Counit_button;
    public GameObject zt;
    //退出弹窗
    public GameObject Exit_Panel;
    public Button Exit_Yes;
    public Button Exit_No;
    public Sprite[] Main_Ctiy_Sprites;//主城物品的图片、、0==失落的国王1==城堡骑士、2城堡卫士、3城堡巫师
    public GameObject Ranking_Panel;
    public GameObject Start_Panel;
    public GameObject Start_Game_Image;
     public GameObject[] All_Views;
    public Image touxiang;
    public Text Level;
    public  GameObject Levle_Ui;
    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake is the one kept.
    /// </summary>
    public static View_manger Instace;
    public GameObject Add_Heath_UI;
    public GameObject Joy;
    public GameObject Att;
    public GameObject Move_Supper;
    // Start is called before the first frame update
    void Start()
    {
        Cheak_Music();//检测虽然播放状态
        // Toggles the mute state, stores it as 1 (sound on) or 0 (muted), and shows zt only while
        // muted.
        Music_button.onClick.AddListener(() => {//关闭或者打开音乐
            if (Music == false)
            {
                print("执行这里了");
                zt.SetActive(false);
                Music = true;
                Save.Instance.Save_Data_Music(1);//存储音乐
                FindObjectOfType<Music_Ctrl>().Mute_model(false);
            }
            else
            {
                Save.Instance.Save_Data_Music(0);
                FindObjectOfType<Music_Ctrl>().Mute_model(true);
                zt.SetActive(true);
                Music = false;
            }
        });
        Att_button.onClick.AddListener(() =>
        {
            // The checks run in order and the first flag that is set wins. If none is set, or this
            // is not the main city, the press falls through to a normal attack.
            if (isMainCtiy == true && Player_main_Ctiy.Now_Take == true)//主城攻击、判断哪个面板显示、显示相应的弹窗
            {//弹框
                Take_Panel.GetComponent<Take>().Set_Take(Main_Ctiy_Sprites[0], "失落的国王");
                // Take_sm runs only after the 0.5 s scale-in finishes, so the panel is full size
                // before it starts.
                Take_Panel.transform.DOScale(new Vector3(0.84f, 0.2f, 0), 0.5f).OnComplete(() =>
                {
                    Take.Instance.Take_sm();

                });
                Hidden_UI(false);
            }
            else if (isMainCtiy == true && Player_main_Ctiy.CBqs == true)
            {
                Take_Panel.GetComponent<Take>().Set_Take(Main_Ctiy_Sprites[1], "城堡骑士");
                Take_Panel.transform.DOScale(new Vector3(0.84f, 0.2f, 0), 0.5f);
                Hidden_UI(false);
                Take_Panel.GetComponent<Take>().Show_Take_Y_ir_N(1);
            }
            else if (isMainCtiy == true && ranking.NowRanking == true)
            {//排行榜字样
                Ranking_Panel.GetComponent<RectTransform>().DOMoveX(600, 0.5f);
                Hidden_UI(false);
            }
            else if (isMainCtiy == true && ranking.NowStart==true)
            {
                Start_Panel.GetComponent<RectTransform>().DOMoveX(1200, 0.5f);
                Hidden_UI(false);
            }
            else//普通攻击
            {
                Game_Manger.game_Manger.Player_Att();
            }

        });
        Move_button.onClick.AddListener(()=> {//加速键
            if (Can_Jump==false)
            {
                return;
            }
            // Cleared before any effect starts, so taps during the cooldown return at the top.
            Can_Jump = false;
            
            // The player can't be hurt during the sprint. Wait_End_Add_Speed turns this back on
            // after 0.5 s.
            Player_gameobj.GetComponent<Player>().CanInjurd = false;
            Game_Manger.game_Manger.Player.GetComponent<Animator>().SetTrigger("Sprint_c");
            // The overlay image starts full and drains to 0 over 1.5 s as the cooldown display.
            // The speed boost itself lasts only 0.5 s.
            Move_button.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
            Move_button.transform.GetChild(0).gameObject.GetComponent<Image>().DOFade(0.8f, 0.1f);
            Music_Ctrl.music.Player_Music(2);
            Player_gameobj.GetComponent<SpriteRenderer>().DOFade(0.8f, 0.2f);//加速透明
            Game_Manger.game_Manger.Speed = Game_Manger.game_Manger.Add_Speed;
            StartCoroutine(Wait_End_Add_Speed());
            Move_button.transform.GetChild(0).gameObject.GetComponent<Image>().DOFillAmount(0f, 1.5f).OnComplete(()=> {
                Can_Jump = true;
            });

        });
        Main_button.onClick.AddListener(()=> {//退出摁钮
            // Passes true, the same call the pause button makes when pausing, so the game stops
            // while the exit prompt is up.
            Time_manger.time_Manger.Time_End(true);
           
            Exit_Panel.SetActive(true);
            Hidden_UI(false);
        });
        Stop_Button.onClick.AddListener(()=> {//暂停掉键
            // While paused, stop_sprite[0] is shown; while running, stop_sprite[1].
            if (Stop==false)
            {
                Time_manger.time_Manger.Time_End(true);
                Stop_Button.GetComponent<Image>().sprite = stop_sprite[0];
                ZTPanel.SetActive(true);
                Stop = true;
            }
            else
            {
                Time_manger.time_Manger.Time_End(false);
                Stop_Button.GetComponent<Image>().sprite = stop_sprite[1];
                Stop = false;
            }


        });
        // Resumes from the pause panel with the same state reset as a second press of the pause
        // button, and also closes ZTPanel.
        Counit_button.onClick.AddListener(()=> {//取消探究
            ZTPanel.SetActive(false);
            Time_manger.time_Manger.Time_End(false);
            Stop_Button.GetComponent<Image>().sprite = stop_sprite[1];
            Stop = false;
        });
        Exit_Yes.onClick.AddListener(()=> {
            Exit_Panel.SetActive(false);
            // Loads the scene at build index 0.
            SceneManager.LoadScene(0);
        });
        Exit_No.onClick.AddListener(()=> {
            Exit_Panel.SetActive(false);
            Time_manger.time_Manger.Time_End(false);
            // Resumes time and brings back the controls hidden by the main button.
            Hidden_UI(true);
        });

    }
    /// <summary>
    /// Any stored value other than "1" is treated as muted.
    /// </summary>
    public void Cheak_Music()//检查保存的音乐
    {
        if (Save.Instance.load_Data_Music().Equals("1"))
        {//播放
            zt.SetActive(false);
            Music = true;
            FindObjectOfType<Music_Ctrl>().Mute_model(false);
        }else
        {
            FindObjectOfType<Music_Ctrl>().Mute_model(true);
            zt.SetActive(true);
            Music = false;
        }
    }
    /// <summary>
    /// Shows the number, then pulses the avatar: it scales up over 0.5 s and back over 0.5 s.
    /// </summary>
    public void  SetHeatd(int num)
    {
        Heath.text = num + "";//加进血量
        touxiang.gameObject.transform.DOScale(new Vector3(0.809f, 0.8664f, 0), 0.5f).OnComplete(()=> {
        touxiang.gameObject.transform.DOScale(new Vector3(0.529f, 0.5664f, 0), 0.5f);});

    }
    public void SetLevel(int num)//加载等级
    {
        Level.text = num + "";
        Levle_Ui.gameObject.transform.DOScale(new Vector3(0.7992f, 0.8554f, 0), 0.5f).OnComplete(()=> {
        Levle_Ui.gameObject.transform.DOScale(new Vector3(0.529f, 0.5664f, 0), 0.5f);});
    }
    /// <summary>
    /// Undoes the sprint after 0.5 s: normal speed, damage enabled again, and full opacity on the
    /// sprite and button overlay.
    /// </summary>
    IEnumerator Wait_End_Add_Speed()//等待结束，恢复速度
    {
        yield return new WaitForSeconds(0.5f);
        Game_Manger.game_Manger.Speed = Game_Manger.game_Manger.NormSpeed;
        Player_gameobj.GetComponent<Player>().CanInjurd = true;
        //恢复透明度
        Player_gameobj.GetComponent<SpriteRenderer>().DOFade(1f, 0.2f);
        Move_button.transform.GetChild(0).gameObject.GetComponent<Image>().DOFade( 1f, 0.1f);
    }
   private void Update()
    {
        
    }
    public void Set_View_True()
    {
        foreach(GameObject g in All_Views)
        {
            g.SetActive(true);
        }
    }
    private void Awake()
    {
        Instace = this;
    }
    /// <summary>
    /// Adds num, which defaults to 1, to the player's health and shows the new total. Nothing here
    /// caps the value.
    /// </summary>
    public void Add_Heath(int num=1)
    {
        Add_Heath_UI.SetActive(true);
        Player.Instace.Heath += num;
        Heath.text = Player.Instace.Heath + "";
    }
    /// <summary>
    /// Changes only the displayed number; the player's stored health is left as it is.
    /// </summary>
    public void Set_Heath(int num)
    {
        Add_Heath_UI.SetActive(true);
        Heath.text = num + "";
    }
    public void Hidden_UI(bool show)
    {
        Joy.SetActive(show);
        Att.SetActive(show);
        Move_Supper.SetActive(show);
    }
}
