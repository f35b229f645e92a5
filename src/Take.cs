/*
 * Runs an NPC dialogue panel. Set_Take fills in the portrait and name. Take_sm either types out a
 * random short line set or opens the first yes/no prompt panel. Take_Big_Take plays a random long
 * story. Both story paths go through the Take_Smting coroutine, which types one line at a time
 * into Mess and reveals Close_button when it finishes. Close_This stops typing and shrinks the
 * panel. Instance is set in Awake so Take_Story's Yes handler can start a long story here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Take : MonoBehaviour
{
    public Button ALL_Close;
    public GameObject Close_Imaghe;
    private string[] small_stoy1 = { "可我究竟说的是什么呢  思考的价值吗" };
    private string[] small_stoy2 = { "曾经有个和你一样的骑士，他来到这，怀揣着希望" };
    private string[] small_stoy3 = { "这是个无尽的故事", "从这座城堡建立开始  就已经有无数的骑士来到这里" , "不要怀疑你的目标 " };
    private string[] small_sroy4 = { "可故事的结局终究会是美好的 ", "公主被解救  骑士获得了奖赏", "没有痛苦的故事真的存在吗" };
    private string[] small_story5 = { "可骑士最终也没有找到自己的位置 他会悲伤", "不 不是没有找到公主的悲伤" };
    private string[] small_story6 = { "城堡里会再次响起那悠扬的乐声吗?" };
    private string[] small_story7 = { "拯救公主是你唯一的使命" };
    private string[] small_story8 = { "就像每个故事的标配，正义的骑士和邪恶的巨龙" };
    private string[] small_story9 = { "战斗吧！我的骑士，冲上更高的楼层" };
    private string[] small_story10 = { "我听说公主一直被恶龙困在99层" };
    private string[] small_story11 = { "偶尔也要施舍一点广告给开发者，他们真的很累" };
    private string[] small_story12 = { "我在这里只负责给你聊天，创始者赋予我的使命" };
    private string[] small_story13 = { "你要吃水果吗？10金币一个" };
    private string[] small_story14 = { "我接个电话" };
    private string[] small_story15 = { "我喝杯水" };
    private string[] small_story16 = { "明天再说吧，我要睡觉了" };
    private string[] small_story17 = { "偷偷告诉你开发者是两名学生哦" };
    private string[] small_story18 = { "我听说旁边的城堡在招新骑士" };
    private string[] small_story19 = { "卡牌，卡牌，卡牌" };
    private string[] small_story20 = { "我的王座呢，我有点累了" };
    private string[] small_story21 = { "如果有很多人在这座城堡，我会很开心的" ,"开发者也会更有动力" };
    private string[] small_story22 = { "公主被邪恶的巨龙抓走了，现在身为骑士的人该去救他了" };
    private string[] small_story23 = { "英雄也会失望   会悲伤" };
    private string[] small_story24 = { "只不过这座城堡没有黑夜，可你能否认悲伤的存在？" };
    private string[] small_story25 = { "因为你会迷失  会怀疑  所以我在这" };
    private string[] small_story26 = { "可故事的结局终究是美好的" , "公主会被骑士拯救 恶龙终究会被战胜","痛苦不复存在  可这是真的吗" };
    private string[] small_story27 = { "还会有人在阁楼独自哭泣吗" };
    private string[] small_story28 = { "只不过漫漫长夜 或许都只是其中的独步者" };

    /// <summary>
    /// Start replaces this list with a new one, so anything assigned in the Inspector is discarded.
    /// The order of the Add calls fixes the index that Random.Range picks.
    /// </summary>
    public List<string[]> samll_Story_List;

    public List<string[]> Big_Story_List;

    private string[] Big_story1 = { "我当然是国王","这顶王冠不就是最好的证明", "当我第一次来到这座城堡", "从废墟中带上这座王冠", "我就是国王了" };
    private string[] Big_story2 = { "-优雅的提琴手-","曾经我们每晚都能听到 悠扬的乐曲声" , "它的演奏者是迪卡斯" , "一位绝对伟大的音乐家", "曾经国王最喜欢听这种音乐", "可直到不知是哪天", "城堡来了一群不速之客-职业小丑", "国王哈哈大笑，当即赐赏他们", "国王似乎喜欢上了这种滑稽的娱乐","他们以故意出丑来取悦国王", "渐渐的音乐家被不再被重视了" , "但我们仍然每天能听到" ,"他在自己的房间中","独自拉奏" , "那声音不再欢乐，充满着悲伤", "直到有一天他房间的音乐停止了"  , "我们想他也许是死掉了吧  可他的确是死掉了" , "只不过宫廷中又多出了   一位取悦国王的小丑"};
    private string[] Big_story3 = { "我有没有给你讲过哭泣王子的故事", "从前有一位王子  他本是无忧无虑", "但在国王外出的时候  一位巫女进入了城堡"  , "给他施加了诅咒" , "让他从此失去了说话的能力" ,"国王回来之后十分悲伤" , "但即使最好的御医 也对此无能为力" , "渐渐的大家都开始远离小王子" ,"没人再愿意陪他玩耍"  , "他渐渐的将自己封闭在房间中" , "每晚都能听到细微的哭声"  };
    private string[] Big_story4 = {"-黑色的白雪-","可这座城堡总有怪事发生", "那是一天深夜" , "小公主还在外面玩耍" , "突然她跑进来" ,  "大声的呼喊着  “黑色的雪！”" ,"是啊，黑色的雪" , "那当然是黑色的雪" ,"只不过那天深夜 " , "似乎所有人都很焦灼" };
    private string[] Big_story5 = {"-灰色骑士-","从前有一个比你还优秀的骑士" ,"强大 努力  他本可以一直往上走拯救出公主" , "可在无休止的挑战中"  , "他对自己产生了怀疑" , "认为这一切没有意义  甚至认为公主是不存在的" ,"他说这座塔是座监狱" ,"被困住的从来不是公主 而是他自己 " , "真的是不可理喻 " ,"..." ,"他彻底疯掉了" , "我们将它囚禁在低下一层"};
    private string[] Big_story6 = { "国王特别喜欢在城堡上面看夕阳", "他害怕丢失这么美的景色", "于是指派了一名守卫", "让他每天盯着太阳", "如果哪天太阳没有升起就报告给他" , "于是在年复一年中  " ,"“夕阳守卫”只干了一件事","每天盯着太阳", "他的工作从来没有疏忽 " ,"国王说他是最负责的骑士" , "可被国王认同的价值   真的有价值吗？","还是这一切都是个人价值的谎言呢"};

    public GameObject Buy_cards_Panel;
    public Button Buy_card;

    
    
    void Start()
    {
        // Both lists must exist before Take_sm or Take_Big_Take runs. Calling either one before
        // Start would index a null list.
        samll_Story_List = new List<string[]>();
        Big_Story_List = new List<string[]>();
        samll_Story_List.Add(small_stoy1);
        samll_Story_List.Add(small_stoy2);
        samll_Story_List.Add(small_stoy3);
        samll_Story_List.Add(small_sroy4);
        samll_Story_List.Add(small_story5);
        samll_Story_List.Add(small_story6);
        samll_Story_List.Add(small_story7);
        samll_Story_List.Add(small_story8);
        samll_Story_List.Add(small_story9);
        samll_Story_List.Add(small_story10);
        samll_Story_List.Add(small_story11);
        samll_Story_List.Add(small_story12);
        samll_Story_List.Add(small_story13);
        samll_Story_List.Add(small_story14);
        samll_Story_List.Add(small_story15);
        samll_Story_List.Add(small_story16);
        samll_Story_List.Add(small_story17);
        samll_Story_List.Add(small_story18);
        samll_Story_List.Add(small_story19);
        samll_Story_List.Add(small_story20);
        samll_Story_List.Add(small_story21);
        samll_Story_List.Add(small_story22);
        samll_Story_List.Add(small_story23);
        samll_Story_List.Add(small_story24);
        samll_Story_List.Add(small_story25);
        samll_Story_List.Add(small_story26);
        samll_Story_List.Add(small_story27);
        samll_Story_List.Add(small_story28);
        Big_Story_List.Add(Big_story1);
        Big_Story_List.Add(Big_story2);
        Big_Story_List.Add(Big_story3);
        Big_Story_List.Add(Big_story4);
        Big_Story_List.Add(Big_story5);
        Big_Story_List.Add(Big_story6);

        // Close_button is stored as a GameObject, so it needs a Button component here. Both close
        // controls end up in Close_This.
        Close_button .GetComponent<Button>().onClick.AddListener(() => { Close_This(); });

        ALL_Close.onClick.AddListener(() => { Close_This(); });

        Buy_card.onClick.AddListener(() =>
        {
            // Pops the card panel to scale (1.2125, 1, 0) over 0.3 s. Nothing in this class scales
            // it back.
            Buy_cards_Panel.transform.DOScale(new Vector3(1.2125f, 1f,0), 0.3f);
        });
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public static Take Instance;
    /// <summary>
    /// Only one Take is expected. If several exist, the last one to run Awake becomes Instance.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }
    public Image image_;
    public Text Name;

    /// <summary>
    /// The buy-card button is hidden for any name containing the checked substring and shown for
    /// all others. The check runs before the sprite and text are set.
    /// </summary>
    public void Set_Take(Sprite image,string Names)
    {
        if (Names.Contains("国王"))
        {
            Buy_card.gameObject.SetActive(false);
        }
        else
        {
            Buy_card.gameObject.SetActive(true);
        }
        image_.sprite = image;
        Name.text = Names;
    }
    public Text Mess;

    public Button Button1;
    public Button Button2;

    public GameObject[] shoeTake_s;

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so values 0–5 of 0–9 choose the short story
    /// (60%) and 6–9 show prompt 0. StopAllCoroutines and clearing Mess first keep an earlier
    /// typing coroutine from writing over the new text.
    /// </summary>
    public void Take_sm()
    {
        shoeTake_s[0].SetActive(false);
        shoeTake_s[1].SetActive(false);
        StopAllCoroutines();
        Mess.text = "";
        if (Random.Range(0, 10) < 6)
        {
            Close_Imaghe.SetActive(true);
            ALL_Close.gameObject.SetActive(true);
            // Count as the exclusive bound allows every index from 0 to 27.
            StartCoroutine(Take_Smting(samll_Story_List[Random.Range(0, samll_Story_List.Count)]));
        }
        else
        {
            ALL_Close.gameObject.SetActive(false);
            Close_Imaghe.SetActive(false);
           Show_Take_Y_ir_N(0);
        }
    }

    public GameObject Close_button;
    /// <summary>
    /// Called from Take_Story's Yes button. It hides both prompt panels and Button1/Button2, so
    /// only the story and the close controls remain.
    /// </summary>
    public void Take_Big_Take()
    {
        StopAllCoroutines();
        Mess.text = "";
        Close_Imaghe.SetActive(true);
        ALL_Close.gameObject.SetActive(true);
        shoeTake_s[0].SetActive(false);
        shoeTake_s[1].SetActive(false);
        StartCoroutine(Take_Smting(Big_Story_List[Random.Range(0, Big_Story_List.Count)],true));
        Button1.gameObject.SetActive(false);
        Button2.gameObject.SetActive(false);
    }

    /// <summary>
    /// index chooses both the panel and the question text. The panel must carry a Take_Story
    /// component.
    /// </summary>
    public void Show_Take_Y_ir_N(int index)
    {
        shoeTake_s[index].SetActive(true);
        shoeTake_s[index].GetComponent<Take_Story>().DoTake(index);
    }

    /// <summary>
    /// Each line is cleared and then typed over 0.5 s, followed by a wait of 1.5 s for long stories
    /// or 2 s for short ones. For example, the three-line small_stoy3 takes 6 s, and Big_story2's
    /// 18 lines take 27 s. The tween is not awaited; only the fixed wait paces the lines.
    /// </summary>
    IEnumerator Take_Smting(string[] takes,bool is_Big = false)
    {
        foreach (string Take in takes)
        {
            Mess.text = "";
            Mess.DOText(Take, 0.5f).OnComplete(()=> { });
            if (is_Big)
            {
                yield return new WaitForSeconds(1.5f);
            }
            else
            {
                yield return new WaitForSeconds(2f);
            }
        }
        // Reached only if the coroutine is not stopped, so closing early leaves Close_button
        // hidden.
        Close_button.SetActive(true);
    }

    /// <summary>
    /// The panel is shrunk to zero scale over 1 s rather than deactivated. Close_button is hidden
    /// again for the next conversation.
    /// </summary>
    public void Close_This()
    {
        StopAllCoroutines();
        Close_button.SetActive(false);
        gameObject.transform.DOScale(new Vector3(0, 0, 0), 1f);
        View_manger.Instace.Hidden_UI(true);
    }
}
