/*
 * Runs the card detail pop-up. Cards_Set shows the picture and texts with the same grow, shine and
 * type-in animation as Card_Mess, and it stores the tile and Card_Ctrl for later use. It also
 * shows Join only when Paizu_Ctrl.Type is not 0. Join hands the stored sprite, tile and card to
 * Init_Cards.init_Cards.Set_Card along with Init_Cards.Init_Card_Type, then shrinks this panel and
 * closes paizu_Ctrl. Close only shrinks the panel.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class Card_Mess_Ctrl : MonoBehaviour
{
    public Sprite test_Sprite;
    public Image Cards_Image;
    public Text Card_Name;
    public Text Card_mess;
    public Text Bootm;
    public Button colse;
    public Button Join;
    public string tilee;
    public Card_Ctrl card_;
    public Paizu_Ctrl paizu_Ctrl;

    private void Start()
    {
        colse.onClick.AddListener(()=> { Card_Root(); });
        Join.onClick.AddListener(()=> {
            Init_Cards.init_Cards.Set_Card(Cards_Image.sprite, tilee, Init_Cards.Init_Card_Type, card_);
            Card_Root();
            paizu_Ctrl.Close();
        });
    }
    private void Update()
    {
        
    }
    public void Cards_Set(Sprite Cards_image, string Card_name, string Cards_mess, string fuyan,string tile, Card_Ctrl card)
    {
        Cards_Image.sprite = Cards_image;
        // Join reads tilee and card_, so Cards_Set must run before Join is pressed, or Join passes
        // whatever was set last.
        tilee = tile;
        card_ = card;
        if (Paizu_Ctrl.Type == 0)
        {
            Join.gameObject.SetActive(false);
        }
        else
        {
            Join.gameObject.SetActive(true);
        }
        //动画
        this.gameObject.transform.DOScale(new Vector3(0.4291f, 0.4291f, 0), 0.5f).OnComplete(() => {
            // The material is copied for the same reason as in Card_Mess, so the shine sweep stays
            // on this image.
            Cards_Image.material = new Material(Cards_Image.material);
            Cards_Image.material.DOFloat(1f, "_ShineLocation", 1f).OnComplete(() => {
                Cards_Image.material.DOFloat(0f, "_ShineLocation", 0f);
            });
        });
        Card_Name.DOText(Card_name, 0.5f);
        Card_mess.DOText(Cards_mess, 0.5f);
        Bootm.DOText(fuyan, 0.3f);
    }
    public void Card_Root()
    {
        this.gameObject.transform.DOScale(new Vector3(0f, 0f, 0), 0.5f).OnComplete(() => {
            return;
        });
    }
}
