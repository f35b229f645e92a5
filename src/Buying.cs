/*
 * Plays the card-draw reveal for a bought card. Start_Buying stores the card data, quality and
 * duplicate flag, clears stop and starts Wait_Stop. While stop is false, Update spins both card
 * faces in place. After four seconds Wait_Stop flips to the front face, tints the panel by quality
 * and fills in the card texts. It then shows either the detail panel or the duplicate notice, and
 * finally the close button. Closing shrinks the panel, clears the Buy_Card flags and returns every
 * element to its pre-reveal state, so the next draw starts clean.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Buying : MonoBehaviour
{
    public GameObject Card1;
    public Image ZZ_Card_Image;
    public Text texe1;
    public Text text2;
    public GameObject Card2;
    public Text Card_Mess_Text_Name;
    public Text Card_Mess_Cointain;
    /// <summary>
    /// Start_Buying overwrites this before any reveal reads it.
    /// </summary>
    public Card_Manger.Card_Mess Card_mess = Card_Manger.Instance.Get_Card_enum(Card_Ctrl.Att_Card);
    public Color Nor_Colord;
    public GameObject Quality_Image;
    public GameObject Quality_Text;
    public GameObject messss;
    public GameObject Re_Image;
    public GameObject Re_Text;
    public GameObject Re_Add_Gold;
    public Button Close_Button;
    /// <summary>
    /// True means idle; Update only animates while this is false.
    /// </summary>
    public bool stop = true;
    public Color Bule;
    public Color zi;
    public Color bai;
    public Color jianbian;
    /// <summary>
    /// Selects the panel tint in Wait_Stop: 0 gives bai, 1 Bule, 2 zi; any other value leaves the
    /// colour unchanged.
    /// </summary>
    public int Quaily =0;
    public bool Is_Re =false;
    void Start()
    {
        // Undoes each visual change Wait_Stop makes, including the glitch strength and the
        // duplicate panel, so a later reveal starts from the same state.
        Close_Button.onClick.AddListener(() =>
        {
            gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.5f);
            FindObjectOfType<Cards_Main_manger>().Updata_This();
            FindObjectOfType<Buy_Card>().Buying = false;
            FindObjectOfType<Buy_Card>().Re = false;
            Card1.transform.DORotate(new Vector3(0, 0, 0), 0);
            Card2.transform.DORotate(new Vector3(0, 0, 0), 0);
            Re_Image.gameObject.transform.parent.gameObject.SetActive(false);
            Re_Image.gameObject.GetComponent<Image>().DOFade(0, 0.8f);
            Re_Text.GetComponent<Text>().text = "";
            Card1.GetComponent<Image>().material.DOFloat(0, "_GlitchAmount", 1f);
            Quality_Image.SetActive(false);
            gameObject.GetComponent<Image>().color = Nor_Colord;
            messss.gameObject.transform.DOScaleX(0, 0);
            Close_Button.gameObject.SetActive(false);
        });

    }
    /// <summary>
    /// Runs the tweens as a chain of OnComplete callbacks, so each stage starts only after the
    /// previous one has finished.
    /// </summary>
    IEnumerator Wait_Stop()
    {
        yield return new WaitForSeconds(4);

        stop = true;
        Card1.transform.DORotate(new Vector3(0, 0, 0), 0.3f);
        Card2.transform.DORotate(new Vector3(0, 0, 0), 0.3f).OnComplete(() =>
        {
            // Card2 ends edge-on at 90 degrees while Card1 turns to 180, leaving only Card1's face
            // visible.
            Card2.transform.DORotate(new Vector3(0, 90, 0), .3f);
            Card1.transform.DORotate(new Vector3(0, 180, 0), .6f).OnComplete(() =>
            {
                Card1.transform.DOScale(new Vector3(0.14f, 0.497f, 0), 0.3f);
                switch (Quaily)
                {
                    case 0:
                        gameObject.GetComponent<Image>().DOColor(bai, 1);


                        break;
                    case 1:

                        gameObject.GetComponent<Image>().DOColor(Bule, 1);
                        break;
                    case 2:
                        gameObject.GetComponent<Image>().DOColor(zi, 1);
                        break;
                }
                // Card1 gets its own copy of the material, so the shine, outline and glitch tweens
                // below change only this image and not other users of the shared asset.
                Material S = new Material(Card1.GetComponent<Image>().material);
                Card1.GetComponent<Image>().material = S;
                Quality_Image.SetActive(true);
                ZZ_Card_Image.sprite = Card_mess.image;
                texe1.text = Card_mess.Tile;
                text2.text = Card_mess.Tile;
                Card_Mess_Text_Name.text = Card_mess.Cards_Name;
                Card_Mess_Cointain.text = Card_mess.Card_mess;

                Card1.GetComponent<Image>().material.DOFloat(1, "_ShineLocation", 1.5f).OnComplete(() =>
                {
                    // On a duplicate, the card stays in place, and the close button appears at
                    // once instead of after the detail panel opens.
                    if (!Is_Re)
                    {
                        Card1.GetComponent<RectTransform>().DOMove(new Vector3(700, 800, 0), 1).OnComplete(() =>
                        {
                            messss.GetComponent<RectTransform>().DOScaleX(-1.61f, 0.5f).OnComplete(() =>
                            {
                                Close_Button.gameObject.SetActive(true);
                            });


                        });
                        return;
                    }
                    else
                    {

                        Card1.GetComponent<Image>().material.DOFloat(6, "_GlitchAmount", 1f);
                        Re_Image.gameObject.transform.parent.gameObject.SetActive(true);
                        Re_Image.gameObject.GetComponent<Image>().DOFade(1, 0.8f);
                        Re_Text.GetComponent<Text>().DOText("卡牌 重复", 0.7f);
                        Re_Add_Gold.transform.DOMoveY(Re_Add_Gold.transform.position.y + 10, 0.8f);
                        Re_Add_Gold.transform.DOScale(new Vector3(-2.1f, 0.65f, 0), 0.5f);
                        Close_Button.gameObject.SetActive(true);

                    }





                });

                // These start together with the shine tween instead of waiting for it.
                Card1.GetComponent<Image>().material.DOColor(Bule, "_OutlineColor", 1f);
                Card1.GetComponent<Image>().material.DOFloat(1, "_OutlineAlpha", 1f);

            });

        });
    }
    void Update()
    {
        if (!stop)
        {
            // About 600 degrees per second around each card's own vertical axis. The position and
            // scale are reset every frame, so the spin never drifts.
            Card1.gameObject.transform.RotateAround(Card1.transform.position, new Vector3(0, 1, 0), 600 * Time.deltaTime);
            Card2.gameObject.transform.RotateAround(Card2.transform.position, new Vector3(0, 1, 0), 600 * Time.deltaTime);

            Card1.gameObject.transform.position = new Vector3(1200, 550, 0);
            Card2.gameObject.transform.position = new Vector3(1200, 550, 0);
            Card1.gameObject.transform.DOScale(new Vector3(-0.12f, 0.4461f, 0), 0);
            Card1.gameObject.transform.DOScale(new Vector3(0.12f, 0.4461f, 0), 0);
        }
    }
    /// <summary>
    /// Quilly 0, 1 or 2 also picks the quality label; for other values the label keeps its previous
    /// text.
    /// </summary>
    public void Start_Buying(Card_Manger.Card_Mess card_Mess, bool isRe, int Quilly)
    {

        Quaily = Quilly;
        stop = false;
        Is_Re = isRe;
        Card_mess = card_Mess;
        switch (Quilly)
        {
            case 0:
                Quality_Text.GetComponent<Text>().text = "普通";
                break;
            case 1:
                Quality_Text.GetComponent<Text>().text = "稀有";
                break;
            case 2:
                Quality_Text.GetComponent<Text>().text = "史诗";
                break;

        }

        StartCoroutine(Wait_Stop());
    }
}
