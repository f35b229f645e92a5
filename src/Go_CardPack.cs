/*
 * Animates a card pulled from a pack onto the screen and hands it to Card_Manger. Go_Cards fills
 * the card's texts from Card_Manger's data for the given type, then raises and stretches it. If
 * fewer than four cards are held, it flies the card into the hand and calls Add_Card; otherwise it
 * passes the card to Beyond_Cards. The discard button clears Card_Manger's overflow state, removes
 * this card from New_Cardslist and fades it out before destroying it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using System.Xml.Serialization;

public class Go_CardPack : MonoBehaviour
{//卡包
    public Image Card_image;//显示的内容
    public Text mingc;//名称
    public Text nr;//文本
    public GameObject Test_Game;//测试游戏


    Vector3 screenPos;


    public Button Destry_Button;

    public Text Cards_name;
    public Text Cards_Mess;

    public Image Image_Back;

    public GameObject New_Panel;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Add_Super()
    {

    }

    // Update is called once per frame
    void Update()
    {
        

    }

    /// <summary>
    /// Card type this pack object carries, set by Go_Cards.
    /// </summary>
    public Card_Ctrl ctrl_Type;//卡包里的卡牌

    public void Go_Cards(Vector3 v3,Card_Ctrl ctrl_Type)
    {
        this.ctrl_Type = ctrl_Type;
        // v3 is a world-space position, since it is assigned to position rather than
        // localPosition.
        this.gameObject.GetComponent<RectTransform>().position = v3;
        //卡牌进入1050，150 缩放到2.65，3.45
        //然后结束
        Card_Manger.Card_Mess card = Card_Manger.Instance.Get_Card_enum(ctrl_Type);

        Card_image.sprite = card.image;
        this.mingc.text = card.Tile;
        // mingc and nr both show the card's Tile text.
        this.nr.text = card.Tile;
        this.Cards_name.text = card.Cards_Name;
        this.Cards_Mess.text =card.Card_mess;

        // On discard, the material is cloned first so the _FadeAmount tween changes only this
        // card, not every image sharing that material. The object is destroyed when the one-second
        // fade ends.
        Destry_Button.onClick.AddListener(delegate ()
        {
           Card_Manger.Instance.Beyond = false;
            Card_Manger.Instance.Bey_Card = null;
            Card_Manger.Instance.New_Cardslist.Remove(this.gameObject);

            Image image = Card_image.GetComponent<Image>();

            Card_image.GetComponent<Image>().material = new Material(image.material);
             Card_image.GetComponent<Image>().material.DOFloat(1, "_FadeAmount", 1f).OnComplete(() =>
            {
            Destroy(this.gameObject);
            });

            //进行动画
            Image_Back.material = new Material(Image_Back.material);
            Image_Back.material.DOFloat(1, "_FadeAmount", 1f);
        });

        //进行动画
        this.gameObject.transform.DOLocalMoveY(this.gameObject.transform.localPosition.y+200, 0.5f);
        Card_image.GetComponent<Image>().DOFade(1f, 0.5f);
        this.gameObject.transform.DOScale(new Vector3(1f, 1.3f, 0f), 0.5f).OnComplete(delegate ()
        {
            //取决于当前有几个
            if (Card_Manger.Instance.Cards.Length < 4)
            {
                //卡牌右移
                this.gameObject.transform.DOLocalMove(new Vector3(1050, 150, 0), 0.5f);
                this.gameObject.transform.DOScale(new Vector3(2.65f, 3.45f, 0f), 0.5f);
                //右移过程中自身旋转，一直到与目标位置平行
                this.gameObject.transform.DORotate(new Vector3(0f, 0f, 42.87f), 0.5f).OnComplete(delegate ()
                {
                    //判断数字然后显示加载卡牌
                    Card_Manger.Instance.Add_Card(ctrl_Type, true);
                    //存入数据
                    Card_Manger.Instance.New_Cardslist.Remove(this.gameObject);

                    Destroy(this.gameObject);
                });
            }
            else
            {//超过了4个
                Card_Manger.Instance.Beyond_Cards(this.gameObject);
            }
        });
    }

    //解锁更多设置
    public void Show_Mess()
    {
        // Shows the detail panel by scaling X to 1 in 0.3 s. End_Mess hides it by scaling X back
        // to 0 over 1 s.
        New_Panel.GetComponent<RectTransform>().DOScaleX(1, 0.3f);
    }

    public void End_Mess()
    {
        New_Panel.GetComponent<RectTransform>().DOScaleX(0, 1f);

    }

    public void DoDes()
    {
        //方案一立即销毁
        Destroy(this.gameObject);
    }
}
