/*
 * Runs the tutorial as a chain of coroutines. Each one types lines into doTake with fixed waits,
 * then shows a pointer object for the player to act on. Dotake starts from Start, Dotake2 comes
 * through Instace from Teach.Do_Die, and DoTake3 to DoTake6 are public steps meant to run in that
 * order. Each step hides the pointer the previous step showed. The last step loads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Teaching_Take : MonoBehaviour
{
    public Text doTake;
    /// <summary>
    /// Assigned in Awake so Teach can reach Dotake2 without a reference.
    /// </summary>
    public static Teaching_Take Instace;

    /// <summary>
    /// Set to 1 in DotakeF just before the final pointer appears. This class never reads it.
    /// </summary>
    public int Types;

    public GameObject gebulin;
    public GameObject Zhizhen;
    public GameObject DontDo;
    public GameObject ZHizhen2;
    public GameObject Gebulin2l;
    public GameObject zz3;
    public GameObject xiangqing;
    public GameObject zz4;
    public GameObject Jiesuan;
    private void Awake()
    {
        Instace = this;
    }
    void Start()
    {
        View_manger.Instace.Hidden_UI(false);
        StartCoroutine(Dotake());
        // Turned off for the whole tutorial. Nothing here turns it back on.
        Player.Instace.CanInjurd = false;
    }

    IEnumerator Dotake()
    {
        // The integer Range yields a number from 1 to 999.
        doTake.DOText("Hi,你好! 第  " + Random.Range(1,1000) + " 位骑士",0.6f);
        yield return new WaitForSeconds(2);
        // Typing "" with zero duration clears the text before the next line is typed. This pattern
        // repeats throughout.
        doTake.DOText("", 0);
        doTake.DOText("就像每个游戏的标配  我是你的教学NPC", 0.6f);
        yield return new WaitForSeconds(2);
        doTake.DOText("", 0);
        doTake.DOText("我并不想敷衍你   但请让我用几秒钟讲一下游戏的背景故事", 0.6f);
        yield return new WaitForSeconds(3);
        doTake.DOText("", 0);
        doTake.DOText("邪恶的巨龙抓走了公主  你需要去拯救他", 0.6f);
        yield return new WaitForSeconds(3);
        doTake.DOText("", 0);
        doTake.DOText("好了好了 这故事很俗套对吧，现在让我们赶紧开始游戏吧", 0.6f);
        yield return new WaitForSeconds(2);
        doTake.DOText("", 0);
        doTake.DOText("现在移动过去 把他击败", 0.6f);
        yield return new WaitForSeconds(2);
        doTake.DOText("", 0);
        View_manger.Instace.Hidden_UI(true);
        gebulin.SetActive(true);
        // The waits add up to 14 s before the first enemy appears. Hiding doTake's parent is
        // undone by Dotake2.
        doTake.transform.parent.gameObject.SetActive(false);
    }

    public void Dotake2()
    {
        doTake.transform.parent.gameObject.SetActive(true);
        View_manger.Instace.Hidden_UI(false);
        StartCoroutine(DotakeC());
    }

    IEnumerator DotakeC()
    {
        doTake.DOText("真不错,但这只是一个小考验", 0.6f);
        yield return new WaitForSeconds(2);
        doTake.DOText("", 0);
        doTake.DOText("给你两张卡牌，试着用卡牌打败他", 0.6f);
        yield return new WaitForSeconds(2);
        doTake.DOText("", 0);
        doTake.DOText("点击这里打开卡牌", 0.6f);
        yield return new WaitForSeconds(2);
        doTake.DOText("", 0);
        Zhizhen.SetActive(true);
        // The two cards given here are the ones the later steps ask the player to inspect and
        // drag.
        Card_Manger.Instance.Add_Card(Card_Ctrl.Add_Heath_Card, false);
        Card_Manger.Instance.Add_Card(Card_Ctrl.Att_Card, false);
    }

    public void DoTake3()
    {
        StartCoroutine(DotakeD());
    }
    IEnumerator DotakeD()
    {
        // Dragging stays disabled until DotakeE clears the flag. This stops the card from being
        // used before its details are viewed.
        DragUI.NoDrag = true;
        Zhizhen.SetActive(false);
        DontDo.SetActive(true);
        // Set for the tutorial and not cleared here.
        Card.isTeaking = true;
        doTake.DOText("好了，这样你就能展开你的卡组了", 0.6f);
        yield return new WaitForSeconds(2);
        doTake.DOText("", 0);
        doTake.DOText("单击这个卡片 可以查看他的信息", 0.6f);
        yield return new WaitForSeconds(2);
        DontDo.SetActive(false);
        ZHizhen2.SetActive(true);
    }

    public void DoTake4()
    {
        StartCoroutine(DotakeE());
    }

    IEnumerator DotakeE()
    {
        DontDo.SetActive(true);
        ZHizhen2.SetActive(false);
        DontDo.SetActive(true);
        doTake.DOText("",0.6f);
        yield return new WaitForSeconds(3);
        // Shrinks the detail view after 3 s.
        xiangqing.transform.DOScale(new Vector3(0,0,0), 0.2f);
        doTake.DOText("好耶 现在使用这卡片吧", 0.6f);
        DragUI.NoDrag = false;
        yield return new WaitForSeconds(3);
        doTake.DOText("", 0);
        Gebulin2l.SetActive(true);
        doTake.DOText("长按拖动他，并把它拖到敌人身上",0.6f);
        yield return new WaitForSeconds(2);
        zz3.SetActive(true);
        DontDo.SetActive(false);
    }
    public void DoTake5()
    {
        StartCoroutine(DotakeF());
    }

    IEnumerator DotakeF()
    {
        DontDo.SetActive(true);
        zz3.SetActive(false);
        DontDo.SetActive(true);
        doTake.DOText("", 0.6f);
        yield return new WaitForSeconds(1);
        doTake.DOText("干的不错，不同的卡牌有不同的效果",0.6f);
        yield return new WaitForSeconds(2);
        doTake.DOText("", 0);
        doTake.DOText("卡牌会从敌人身上掉落 ，但你必须先解锁卡牌", 0.6f);
        yield return new WaitForSeconds(3);
        doTake.DOText("", 0);
        Types = 1;
        doTake.DOText("点击这里回归正常的战斗吧！", 0.6f);
        zz4.SetActive(true);
        DontDo.SetActive(false);
    }
    public void DoTake6()
    {
        StartCoroutine(DotakeG());
    }

    IEnumerator DotakeG()
    {
        zz4.SetActive(false);
        Zhizhen.SetActive(false);
        doTake.DOText("",0.6f);
        yield return new WaitForSeconds(1);
        doTake.DOText("这样时间就恢复了", 0.6f);
        yield return new WaitForSeconds(2);
        doTake.DOText("", 0);
        doTake.DOText("现在我来给你介绍一下卡牌系统吧！",0.6f);
        DontDo.SetActive(true);
        yield return new WaitForSeconds(2);
        // End_Game runs partway through, and the dialogue keeps going afterwards.
        Game_Manger.game_Manger.End_Game();
        doTake.DOText("",0);
        doTake.DOText("当你每次战斗完之后",0.6f);
        yield return new WaitForSeconds(3);
        doTake.DOText("", 0);
        doTake.DOText("会根据你的得分，来进行抽卡！", 0.6f);
        yield return new WaitForSeconds(3);
        doTake.DOText("", 0);
        doTake.DOText("得分越高抽到卡片的几率越大", 0.6f);
        yield return new WaitForSeconds(4);
        doTake.DOText("", 0);
        doTake.DOText("除此之外你每局 都能得到相应的金币奖励", 0.6f);
        yield return new WaitForSeconds(3);
        doTake.DOText("", 0);
        doTake.DOText("更强大的卡组能帮助你前往更高的层次", 0.6f);
        yield return new WaitForSeconds(3);
        doTake.DOText("", 0);
        doTake.DOText("哦，不要忘记在城堡里开始游戏时", 0.6f);
        yield return new WaitForSeconds(3);
        doTake.DOText("", 0);
        doTake.DOText("你能携带三张初始卡牌进入战斗", 0.6f);
        yield return new WaitForSeconds(3);
        doTake.DOText("", 0);
        doTake.DOText("一场战斗中你手牌数量最多有四张", 0.6f);
        yield return new WaitForSeconds(3);
        doTake.DOText("", 0);
        doTake.DOText("好了，现在回去吧，我要接待下一位骑士了", 0.6f);
        yield return new WaitForSeconds(4);
        // Runs 34 s after DoTake6 (1+2+2+3+3+4+3+3+3+3+3+4).
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
