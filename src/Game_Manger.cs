/*
 * Runs the player's in-level movement, attack input and end-of-run reward, and other scripts reach
 * it through the static game_Manger set in Awake. Each frame, Update reads four body-contact flags
 * from Player_scritp to block directions. It then moves the player from the joystick (scaled by
 * the Chronos timeline) or from keys (scaled by Time.deltaTime) and toggles the Run animation. At
 * start the card enum names are gathered and, one second later, sorted by quality into three
 * lists. End_Game stops the timer and slides in End_Panel; when the slide ends, it rolls either a
 * card or gold, saves the result through Save, refreshes Scane_Mess and uploads a new high score
 * on a background thread.
 */
using Chronos;
using DG.Tweening;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;
using static Game_Manger;

public class Game_Manger : MonoBehaviour
{
    public Joystick joystick;

    /// <summary>
    /// Filled in Start with every Card_Ctrl name in declaration order. Wait_Qualyy reads it by the
    /// same index it uses for Card_Manger.Instance.Card_All_Index, so both must be in the same
    /// order.
    /// </summary>
    public List<string> Card_all_list;

    /// <summary>
    /// Filled by Wait_Qualyy by quality: 0 goes here, 1 to RareList and 2 to Epic_list. Any other
    /// quality is left out of all three.
    /// </summary>
    public List<Card_Ctrl> Nor_card_list;
    public List<Card_Ctrl> RareList;
    public List<Card_Ctrl> Epic_list;

    public GameObject Player;

    public Player Player_scritp;
    Animator Player_Anim;

    public Timeline Player_TimeLine;

    /// <summary>
    /// Speed scales both joystick and keyboard movement. Add_Speed is only copied in Awake here.
    /// </summary>
    public float Speed = 1f;
    public float Add_Speed = 4f;

    public float Low_Speed = 1f;
    public float Low_add_Speed = 2f;

    public static Game_Manger game_Manger;

    /// <summary>
    /// Copies of the inspector values of Speed and Add_Speed, taken in Awake.
    /// </summary>
    public float NormSpeed;
    public float Nor_Add_Speed;

    public bool Now_Dun = false;

    public int Now_Level;//当前等级

    /// <summary>
    /// Recomputed every frame from Player_scritp. A false flag blocks joystick movement that way,
    /// while keyboard movement ignores these flags.
    /// </summary>
    public bool Can_L = true,Can_R=true, Can_U = true, Can_D = true;

    public GameObject[] Scance;
    public GameObject Scan;

    /// <summary>
    /// Index into Scance of the map now shown. Game_Change_Scance removes it from the choices, so
    /// the next map always differs.
    /// </summary>
    public int nnn;

    public bool is_Xt=false;

    public int Att = 1;//攻击力

    public enum Player_Move
    {//移动的方向

        Up,
        Down,
        Left,
        Right,
    }
    List<int> map_index;

    //游戏结束后的

    public GameObject NewMax;

    public Card_Ctrl cards;
    public GameObject End_Panel;

    public Sprite sprite;
    public Image ZZcard;

    public Text Add_text_game;//显示加多少金币
    // Start is called before the first frame update
    void Start()
    {
        Player_Anim=Player.GetComponent<Animator>();
        // Enum names are added in declaration order, so position i here matches the enum's i-th
        // member.
        foreach (string name in System.Enum.GetNames(typeof(Card_Ctrl)))
        {
            Card_all_list.Add(name);
        }
        // Quality sorting runs one second later, so Card_Manger.Instance and its Card_All_Index
        // must be ready by then.
        Invoke("Wait_Qualyy", 1f);
    }
    public void Wait_Qualyy()
    {
        // Starts at 1, so the first enum name (position 0) is never sorted into a quality list.
        for (int i = 1; i < Card_all_list.Count; i++)
        {
            int card_quality = Card_Manger.Instance.Get_Card_Quality(Card_all_list[i]);

            if (card_quality == 0)//0是普通
            {
                Nor_card_list.Add(Card_Manger.Instance.Card_All_Index[i].card);
            }
            if (card_quality == 1)//1是稀有
            {//2是传奇
                RareList.Add(Card_Manger.Instance.Card_All_Index[i].card);
            }
            if (card_quality == 2)
            {
                Epic_list.Add(Card_Manger.Instance.Card_All_Index[i].card);
            }
        }
    }
    private void Awake()
    {
        NormSpeed = Speed;
        Nor_Add_Speed = Add_Speed;
        // Static handle used by other scripts. It is set in Awake, so it exists before any Start
        // in the loaded scene runs.
        game_Manger = this;
    }

    public void Set_Att(int att)
    {
        Att = att;
    }

    public static bool First_do=true;
    
    // Update is called once per frame
    void Update()
    {
        // Each direction is blocked by a different Player_scritp body part: left by rbody, right
        // by lbody, up by LUbody and down by lfoot. When that part is set, the direction is
        // refused.
        Can_L = Player_scritp.rbody?false:true;
        Can_R= Player_scritp.lbody ? false : true;
        Can_U = Player_scritp.LUbody ? false : true;
        Can_D = Player_scritp.lfoot ? false : true;
        //手机端
        if (joystick.Horizontal < 0f&&Can_L)
          Move_Player(Player_Move.Left);
        // Horizontal cannot be both negative and positive, so at most one of left or right runs,
        // and the same holds for up and down. A diagonal stick therefore applies one horizontal
        // and one vertical step.
        if (joystick.Horizontal > 0f && Can_R)
            Move_Player(Player_Move.Right);

        if (joystick.Vertical > 0f&&Can_U)
        {
            Move_Player(Player_Move.Up);
        }
        if(joystick.Vertical < 0f&&Can_D)
        {
            Move_Player(Player_Move.Down);
        }

        // Run stays on for any non-zero stick input, even when every direction is blocked.
        if (joystick.Horizontal != 0||joystick.Vertical!=0)
        {
            Player_Anim.SetBool("Run",true);
        }
        if (joystick.Horizontal == 0&&joystick.Vertical==0)
        {
            Player_Anim.SetBool("Run",false);
        }


        //电脑端
        if (Input.GetKey(KeyCode.D))
        {
            // The key chain is else-if, so only one key acts per frame, in the order D, A, S, W,
            // J, T. Keyboard moves use a unit step with Time.deltaTime rather than the timeline
            // and never check the Can_ flags.
            Player.transform.localScale = new Vector3(1, 1, 1);
            Player.transform.position += new Vector3(1f, 0f, 0f) * Time.deltaTime * Speed;
        }
        else if (Input.GetKey(KeyCode.A))
        {
            Player.transform.localScale = new Vector3(-1, 1, 1);
            Player.transform.position += new Vector3(-1f, 0f, 0f) * Time.deltaTime * Speed;
        }
        else if (Input.GetKey(KeyCode.S))
        {
            Player.transform.position += new Vector3(0f, -1f, 0f) * Time.deltaTime * Speed;
        }
        else if (Input.GetKey(KeyCode.W))
        {
            Player.transform.position += new Vector3(0f, 1f, 0f) * Time.deltaTime * Speed;
        }
        else if (Input.GetKey(KeyCode.J))
        {
            // Player_Att is called every frame while J is held.
            Player_Att();
            //攻击
        }
        else if(Input.GetKeyDown(KeyCode.T))
        {
            // T uses GetKeyDown, so End_Game fires once per press rather than every frame.
            End_Game();
        }
    }

    /// <summary>
    /// Plays sound 1 and raises Att, or DunAtt while Now_Dun is true. Nothing here sets either flag
    /// back to false.
    /// </summary>
    public void Player_Att()
    {
        Music_Ctrl.music.Player_Music(1);
        if (!Now_Dun)
        {
            Player_Anim.SetBool("Att", true);
        }
        else
        {
            Player_Anim.SetBool("DunAtt", true);
        }
    }
    public void Move_Player(Player_Move player_Move)
    {
        // Each step is the stick value times the timeline's deltaTime and Speed. The value keeps
        // its sign, so Left (negative Horizontal) moves left and Down (negative Vertical) moves
        // down with no minus here. Example: Horizontal -0.5, deltaTime 0.02 and Speed 1 give an x
        // change of -0.01.
        switch (player_Move)
        {
            case Player_Move.Up:
                Player.transform.position += new Vector3(0, 1 * joystick.Vertical, 0) * Player_TimeLine.deltaTime * Speed;

                break;
            case Player_Move.Down:
                Player.transform.position += new Vector3(0, joystick.Vertical, 0) * Player_TimeLine.deltaTime * Speed;

                break;
            case Player_Move.Left:
                Player.transform.position += new Vector3(1 * joystick.Horizontal, 0, 0) * Player_TimeLine.deltaTime * Speed;
                // Facing flips the x scale, and a tank player uses magnitude 3 instead of 1. This
                // reads the Player component from the object on each call, not Player_scritp.
                if (Player.GetComponent<Player>().Is_Tank)
                {
                    Player.transform.localScale = new Vector3(-3, 3, 1);
                }
                else
                {
                    Player.transform.localScale = new Vector3(-1, 1, 1);
                }
                break;
            case Player_Move.Right:
                Player.transform.position += new Vector3(1 * joystick.Horizontal, 0, 0) * Player_TimeLine.deltaTime * Speed;
                if (Player.GetComponent<Player>().Is_Tank)
                {
                    Player.transform.localScale = new Vector3(3, 3, 1);
                }
                else
                {
                    Player.transform.localScale = new Vector3(1, 1, 1);
                }
                break;
            default:
                break;
        }
    }

    #region 预留地图变换

    /// <summary>
    /// Picks a random map other than the current nnn: the indices 0..Length-1 are listed and nnn is
    /// removed, which works because each value equals its position before removal. Example: with 3
    /// maps and nnn 1, the list is {0,2}, and Index 1 makes nnn 2. It needs at least two maps, or
    /// map_index ends empty and indexing it fails.
    /// </summary>
    public void Game_Change_Scance()
    {
        map_index = new List<int>();
        for (int i = 0; i < Scance.Length; i++)
        {
            map_index.Add(i);
        }
        map_index.RemoveAt(nnn);
        int Index = Random.Range(0, map_index.Count);
        nnn = map_index[Index];
        // The old map's sprites fade to 0 and the new map's to 1, both over 0.5 s. Only direct
        // children that have a SpriteRenderer are touched.
        foreach (Transform child in Scan.transform)
        {
            if(child.GetComponent<SpriteRenderer>()!=null)
                child.GetComponent<SpriteRenderer>().DOFade(0,0.5f);
        }
        foreach (Transform child in Scance[map_index[Index]].transform)
        {
            if (child.GetComponent<SpriteRenderer>() != null)
                child.GetComponent<SpriteRenderer>().DOFade(1f,0.5f);
        }
        // Scan is updated last because the fade-out loop above reads the old map from it.
        Scan=Scance[map_index[Index]];
    }

    #endregion 

    #region  游戏结束时的操作
    public Text gold_text;


    /// <summary>
    /// Stops the run timer and slides End_Panel to x 100 over one second. All reward work waits in
    /// OnComplete, so it happens only once the slide ends.
    /// </summary>
    public void End_Game()
    {
        Time_manger.time_Manger.Time_End(true);
        End_Panel.GetComponent<Draw_card_Manger>().CheakAD();

        End_Panel.GetComponent<RectTransform>().DOLocalMoveX(100, 1f).OnComplete(delegate ()
        {
            //先给卡牌赋值
            //然后抽卡
            //和进度条
            float Pro_num = Random.Range(-450f, 318f);
            // Pro_num lies in [-450, 318), so div_num = Pro_num + 450 lies in [0, 768), the bar's
            // span. A saved max of "0" forces -440, which gives a div_num of 10.
            if (Save.Instance.load_Data_Max()=="0")
            {
                Pro_num = -440;
            }
            print(Pro_num + "取到的随机数是");
            float div_num = Pro_num + 450;
            ZZcard.sprite = sprite;
            End_Panel.GetComponent<Draw_card_Manger>().Clea_all();
            // A first run always grants Add_Heath_Card. now_type_list is the same list object as
            // Scane_Mess.Instate.card_type_list, so the Add also changes what Cheak_ISre reads,
            // and then that list is saved.
            if (Save.Instance.load_Data_Max() == "0")
            {
                Card_Manger.Card_Mess get_card = Card_Manger.Instance.Get_Card_enum(Card_Ctrl.Add_Heath_Card);
                Cards_Type card_Type = new Cards_Type();
                card_Type.card_type = Card_Ctrl.Add_Heath_Card;
                card_Type.locking = false;

                ZZcard.sprite = get_card.image;
                List<Cards_Type> now_type_list = Scane_Mess.Instate.card_type_list;

                now_type_list.Add(card_Type);
                Save.Instance.Save_Data(now_type_list);

                End_Panel.GetComponent<Draw_card_Manger>().Set_Quall(Card_Manger.Instance.Get_Card_Quality(Card_Ctrl.Add_Heath_Card));

            }
            else
            {
                print(Pro_num + "           " + div_num + "   " + 768f*(Total.total.Get_pro()/100f));

                // A card is drawn when div_num is within Get_pro percent of 768, so the chance is
                // about that percent. Example: a pro of 50 gives a threshold of 384, and Pro_num
                // -100 gives div_num 350, so a card is drawn.
                if (div_num <= 768f * (Total.total.Get_pro() / 100f))
                {
                    print("抽到卡牌了");
                    // Integer Random.Range excludes 15, so num is 0..14, and each value is mapped
                    // by GetCard_Ctrl.
                    int num = Random.Range(0, 15);
                    print("抽到卡牌了   cardtype"+num);
                    Card_Ctrl card = GetCard_Ctrl(num);

                    Card_Manger.Card_Mess get_card = Card_Manger.Instance.Get_Card_enum(card);
                    ZZcard.sprite = get_card.image;
                    // A card not yet owned is stored unlocked, saved, and its quality is shown on
                    // the panel.
                    if (!Cheak_ISre(card))
                    {//不重复
                        Cards_Type card_Type = new Cards_Type();
                        card_Type.card_type = card;
                        card_Type.locking = false;

                        List<Cards_Type> now_type_list = Scane_Mess.Instate.card_type_list;

                        now_type_list.Add(card_Type);
                        Save.Instance.Save_Data(now_type_list);
                        End_Panel.GetComponent<Draw_card_Manger>().Set_Quall(Card_Manger.Instance.Get_Card_Quality(card));

                    }
                    else
                    {//重复了
                        // An already owned card pays gold by quality: 0 gives 50, 1 gives 100 and
                        // 2 gives 400. Any other quality pays nothing.
                        switch (Card_Manger.Instance.Get_Card_Quality(card))
                        {
                            case 0:
                                gold_now = Scane_Mess.Instate.Gold;
                                gold_now += 50;
                                End_Panel.GetComponent<Draw_card_Manger>().Set_re(50);
                                Save.Instance.Save_Data_Gold(gold_now);
                                break;
                            case 1:
                                gold_now = Scane_Mess.Instate.Gold;
                                gold_now += 100;
                                Save.Instance.Save_Data_Gold(gold_now);
                                End_Panel.GetComponent<Draw_card_Manger>().Set_re(100);
                                break;
                            case 2:
                                gold_now = Scane_Mess.Instate.Gold;
                                gold_now += 400;
                                Save.Instance.Save_Data_Gold(gold_now);
                                End_Panel.GetComponent<Draw_card_Manger>().Set_re(400);
                                break;
                        }
                    }


                    
                }
                else
                {
                    //否则是增加金币
                    gold_now = Scane_Mess.Instate.Gold;
                    // When no card is drawn, Total's gold is added to the current balance and
                    // saved.
                    gold_now += Total.total.Get_Gold();
                    Save.Instance.Save_Data_Gold(gold_now);
                    End_Panel.GetComponent<Draw_card_Manger>().Set_add_text(Total.total.Get_Gold());
                }
            }
            // Gold is reread from the saved string after every branch, so Scane_Mess matches what
            // Save holds. int.Parse throws if that string is not a number.
            Scane_Mess.Instate.Gold = int.Parse(Save.Instance.load_Data_Gold());

            //游戏结算，进度条的生成
            Draw_card_Manger.Pro_num = Pro_num;
            // The static Pro_num and DoPro are set before DoCard is called on the panel.
            Draw_card_Manger.DoPro = true;
            //记录进度条数值
            End_Panel.GetComponent<Draw_card_Manger>().DoCard();
            //把进度条数值传递到抽卡里

            //刷新贡献
            End_Panel.GetComponent<Draw_card_Manger>().SetProGess(Total.total.Get_pro(), Total.total.Get_Scorce());

            int score=Total.total.Get_Scorce();

            // Only a score above the stored MaxScore shows NewMax, saves the new max and uploads
            // it.
            if (score> Scane_Mess.Instate.MaxScore)
            {
                print("执行最高分了");
                NewMax.SetActive(true);

                Scane_Mess.Instate.MaxScore = score;
                Save.Instance.Save_Data_Max(score);
                //更新最高分
                string addUrl = @"http://203.0.113.10:80/Update_Mysele_Score";
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("name", Scane_Mess.Instate.Name);
                dic.Add("score", score.ToString());
                try
                {
                    // HTTP.Post blocks until the server answers, so it runs on its own thread. Any
                    // error there is swallowed and that upload is lost.
                    Thread th2 = new Thread(() => {
                        try { HTTP.Post(addUrl, dic); } catch (System.Exception) { }
                });
                    th2.Start();
                }
                catch (System.Exception)
                {
                }
            }

        });
    }
    /// <summary>
    /// Scratch balance for End_Game: it is loaded from Scane_Mess.Instate.Gold, increased, then
    /// saved.
    /// </summary>
    public int gold_now = 0;

    string goUrl = "http://203.0.113.10:80/Updata_Myself_Rank";
    Dictionary<string, string> dic;
    /// <summary>
    /// Posts dic on the calling thread and blocks until the reply. A failure only prints a message.
    /// </summary>
    public void Updata_max()
    {
        try
        {
            HTTP.Post(goUrl, dic);
        }
        catch (System.Exception ex)
        {
            MonoBehaviour.print("上传出错");
        }
    }

    /// <summary>
    /// Returns true if any entry in Scane_Mess.Instate.card_type_list has this card type, found by
    /// a linear scan. An empty list gives false.
    /// </summary>
    public bool Cheak_ISre(Card_Ctrl card)
    {
        foreach (var item in Scane_Mess.Instate.card_type_list)
        {
            if (card == item.card_type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps 0..14 to fixed card types. Any other number yields Card_Ctrl.Noon.
    /// </summary>
    public Card_Ctrl GetCard_Ctrl(int num)
    {
        Card_Ctrl card = Card_Ctrl.Noon;
        switch (num)
        {
            case 0:
                card = Card_Ctrl.Att_Card;
                break;
            case 1:
                card = Card_Ctrl.Att_Super;

                break;
            case 2:
                card = Card_Ctrl.Add_Heath_Card;

                break;
            case 3:
                card = Card_Ctrl.Add_Heath_Super;

                break;
            case 4:
                card = Card_Ctrl.Gold_Sword;

                break;
            case 5:
                card = Card_Ctrl.Iron_Axe;
                break;
            case 6:
                card = Card_Ctrl.Protect;
                break;
            case 7:
                card = Card_Ctrl.Speedup;
                break;
            case 8:
                card = Card_Ctrl.Flame;

                break;
            case 9:
                card = Card_Ctrl.TimeLow;

                break;
            case 10:
                card = Card_Ctrl.Giant_tanks;
                break;
            case 11:
                card = Card_Ctrl.Supplement;
                break;
            case 12:
                card = Card_Ctrl.Nojurct;
                break;
            case 13:
                card = Card_Ctrl.Die_all;
                break;
            case 14:
                card = Card_Ctrl.Go_next;
                break;
        }
        return card;
    }
    #endregion
}
