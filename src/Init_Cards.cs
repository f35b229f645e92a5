/*
 * Manages a panel of three starting-card slots. Each add button opens paizuctrl with 1 and records
 * its slot in the static Init_Card_Type, and close shrinks the panel and restores the hidden UI.
 * One second after Start, LoadData reads the three saved cards and fills each slot through
 * Set_Card. Set_Card shows the slot, writes the card into Scane_Mess.Instate.init_cards_save,
 * saves it and updates Scane_Mess.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Init_Cards : MonoBehaviour
{
    //按钮设置

    public Button add_button;
    public Button AddBUtton2;
    public Button AddButton3;

    public Paizu_Ctrl paizuctrl;

    public Button close;


    public Card_SSet  card1;
    public Card_SSet card2;
    public Card_SSet card3;

    /// <summary>
    /// Stays 0 until a slot button is pressed, then holds 1, 2 or 3 for that slot.
    /// </summary>
    public static int Init_Card_Type = 0; //记录加载的类型卡牌，跳转记录

    // Start is called before the first frame update
    void Start()
    {
        add_button.onClick.AddListener(delegate ()//1
        {
            paizuctrl.Open(1);
            Init_Card_Type = 1;

        });

        AddBUtton2.onClick.AddListener(delegate ()//2
        {
            paizuctrl.Open(1);
            Init_Card_Type = 2;
        });

        AddButton3.onClick.AddListener(delegate ()//3
        {
            paizuctrl.Open(1);
            Init_Card_Type = 3;
        });

        close.onClick.AddListener(delegate ()
        {
            Close();
        });
        // Loading waits one second, so Save and Card_Manger must be ready by then.
        Invoke("LoadData", 1f);
    }

    #region 读档
    public void LoadData()
    {
        Init_Card_Save card_now = Save.Instance.load_Data_init();

        Card_Manger.Card_Mess card1_m = Card_Manger.Instance.Get_Card_enum(card_now.card1);
        Card_Manger.Card_Mess card2_m = Card_Manger.Instance.Get_Card_enum(card_now.card2);
        Card_Manger.Card_Mess card3_m = Card_Manger.Instance.Get_Card_enum(card_now.card3);

        // A null Card_Mess leaves that slot untouched. Otherwise Set_Card shows the slot and also
        // writes the same card back to the save.
        if (card1_m!=null)
        {
            Set_Card(card1_m.image, card1_m.Tile, 1, card_now.card1);//放进卡牌
        }
        if (card2_m != null)
        {
            Set_Card(card2_m.image, card2_m.Tile, 2, card_now.card2);//放进卡牌
        }if (card3_m != null)
        {
            Set_Card(card3_m.image, card3_m.Tile, 3, card_now.card3);//放进卡牌
        }
    }
    #endregion

    public void Close()
    {
        this.gameObject.GetComponent<RectTransform>().DOScale(new Vector3(0f,0f, 0f), 0.3f);
        View_manger.Instace.Hidden_UI(true);
    }

    public void Open()
    {
        // Open scales the panel to 0.43 and Close scales it to 0, both over 0.3 s, and both set
        // the Z scale to 0.
        this.gameObject.GetComponent<RectTransform>().DOScale(new Vector3(0.43f, 0.43f, 0f), 0.3f);
    }

    private void Awake()
    {
        init_Cards = this;
    }

    #region 单例
    public static Init_Cards init_Cards;

    #endregion
    /// <summary>
    /// index 1, 2 or 3 picks the slot, and any other value does nothing. Each case edits
    /// Scane_Mess.Instate.init_cards_save, saves it, then tells Scane_Mess the slot's new type.
    /// </summary>
    public void Set_Card(Sprite sprite,string mess,int index,Card_Ctrl card)
    {
        switch (index)
        {
            case 1:
                card1.gameObject.SetActive(true);
                card1.Set_Card_mess(sprite, mess);

                //数据里的改变
                //读数据一遍
                Init_Card_Save save = Scane_Mess.Instate.init_cards_save;
                save.card1 = card;
                Save.Instance.Save_Data_Init_card(save);
                Scane_Mess.Instate.Set_Card_Type(1,card);//数据改变
                break;
            case 2:
                card2.gameObject.SetActive(true);
                card2.Set_Card_mess(sprite, mess);
                Init_Card_Save save2 = Scane_Mess.Instate.init_cards_save;
                save2.card2 = card;
                Save.Instance.Save_Data_Init_card(save2);
                Scane_Mess.Instate.Set_Card_Type(2, card);


                break;
            case 3:
                card3.gameObject.SetActive(true);
                card3.Set_Card_mess(sprite, mess);

                Init_Card_Save save3 = Scane_Mess.Instate.init_cards_save;
                save3.card3 = card;

                Save.Instance.Save_Data_Init_card(save3);
                Scane_Mess.Instate.Set_Card_Type(3, card);
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
