/*
 * One slot in the card display. Set_Card stores the card's data, shows its picture and name, marks
 * the slot Open and unlocked, shows Fengccun for locked cards, reveals the button and hides
 * wenhao. The button sends the stored data and Card_Ctrl to the Card_Mess_Ctrl found at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cards_Static : MonoBehaviour
{
    public bool Lock;//是否上锁
    public bool Open;//是否珍藏
    public GameObject wenhao;
    public Image image;
    public Text cardName;
    public GameObject Fengccun;
    public Button Do_button;
    public Card_Ctrl Cards_Type;
    Card_Manger.Card_Mess cardmess;
    private void Start()
    {
        Card_Mess_Ctrl card_Mess_Ctrl = FindObjectOfType<Card_Mess_Ctrl>();
        Do_button.onClick.AddListener(()=> {
            card_Mess_Ctrl.Cards_Set(cardmess.image, cardmess.Cards_Name, cardmess.Card_mess, cardmess.Card_Boom,cardmess.Tile,Cards_Type);
        });
    }
    private void Update()
    {
        
    }
    public void Set_Card(Card_Manger.Card_Mess card_mess, Cards_Type cards_Type)
    {
        cardmess = card_mess;
        Cards_Type = cards_Type.card_type;
        image.sprite = card_mess.image;
        cardName.text = card_mess.Cards_Name;
        Lock = false;
        Open = true;
        if (cards_Type.locking)
        {
            Fengccun.SetActive(true);
        }
        Do_button.gameObject.SetActive(true);
        wenhao.SetActive(false);
    }
}
