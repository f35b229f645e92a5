/*
 * Hand card that shows the title and image of its Card_Ctrl type. A click raises or lowers the
 * card and shows or clears the shared detail panel; a long press enables dragging. The first card
 * of a type creates that type's in-game icon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Card : MonoBehaviour
{
    public DragUI dragUI;
    public ButtonExtension Card_button;
    public Button Card_Button;
    public Text Tile_text;
    public Text Tile_text2;
    public int Card_index;
    public Vector3 Pos;
    public float Angle;
    public float Limit_Pos;
    public Card_Mess card_Mess;
    public Card_Ctrl card_Catrl;
    public static bool isTeaking = false;
    public GameObject[] Card_icons;
    // Use this for initialization
    void Start()
    {
        card_Mess = FindObjectOfType<Card_Mess>();
        Card_Manger.Card_Mess card_MM = Card_Manger.Instance.Get_Card_enum(card_Catrl);
        // Any exception while setting the titles is swallowed, so Start still continues.
        try
        {
            Tile_text.text = card_MM.Tile;
            Tile_text2.text = card_MM.Tile;
        }
        catch
        { }
        switch (card_Catrl)
        {

            case Card_Ctrl.Att_Card:
                // The icon prefab is only created when the card data has none yet; types outside
                // these three get no icon.
                if (card_MM.Game_Icon == null)
                {
                    card_MM.Game_Icon = Instantiate(Card_icons[0]);
                }
                break;
            case Card_Ctrl.Att_Super:
                if (card_MM.Game_Icon == null)
                {
                    card_MM.Game_Icon = Instantiate(Card_icons[1]);
                }
                break;
            case Card_Ctrl.Flame:
                if (card_MM.Game_Icon == null)
                {
                    card_MM.Game_Icon = Instantiate(Card_icons[2]);

                }
                break;
        }


        gameObject.GetComponent<Image>().sprite = card_MM.image;
        if (card_MM.Game_Icon != null)
        {
            gameObject.GetComponent<DragUI>().Icon = card_MM.Game_Icon;

        }
        // In tutorial mode the click also advances the tutorial step before the normal toggle.
        Card_Button.onClick.AddListener(() =>
        {
            if (isTeaking)
            {

                Teaching_Take.Instace.DoTake4();

            }

            // At or below -300 the card counts as lowered. For example, -350 rises to -250 and
            // shows its details, and the next click lowers it back to -350 and calls Card_Root.
            if (gameObject.GetComponent<RectTransform>().transform.localPosition.y <= -300)
            {
                gameObject.GetComponent<RectTransform>().transform.DOLocalMoveY(gameObject.GetComponent<RectTransform>().transform.localPosition.y + 100, 0.3f);
                card_Mess.Cards_Set(card_MM.image, card_MM.Cards_Name, card_MM.Card_mess, card_MM.Card_Boom);
            }
            else
            {
                gameObject.GetComponent<RectTransform>().transform.DOLocalMoveY(gameObject.GetComponent<RectTransform>().transform.localPosition.y - 100, 0.3f);
                card_Mess.Card_Root();
            }

        });

        Card_button.onPress.AddListener(() => {

            print("执行长按了");
            if (!dragUI.enabled)
            {
                dragUI.enabled = true;
            }
        
        });

    }
    /// <summary>
    /// Restores full opacity, the stored Angle and the stored Pos over 0.4 seconds.
    /// </summary>
    public void back_cards()
    {
        GetComponent<Image>().DOFade(1, 0.4f);
        GetComponent<RectTransform>().DORotate(new Vector3(0, 0, Angle), 0.4f);
        GetComponent<RectTransform>().DOLocalMove(Pos, 0.4f).OnComplete(()=>{
        
        });
    }
    public void Des()
    {
        Tile_text.DOFade(0, 0.5f);
        Tile_text2.DOFade(0, 0.5f);
    }
    void Update()
    {
    }
}
