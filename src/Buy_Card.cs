/*
 * Runs the card-pack shop panel. Left and Right switch among three packs, Normal, rare and epic,
 * and update the title, color and price labels. Buy checks the price, deducts and saves gold, then
 * draws a random card from a weighted pool. A new card is appended to the owned list and saved; an
 * already owned one sets Re and saves a gold bonus instead. The result goes to
 * buying.Start_Buying, and Buying_Do plays the card flip, clears the Buying guard and shows the
 * quality badge. Every ad callback only requests a new video load.
 */
using AnyThinkAds.Api;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Buy_Card : MonoBehaviour,ATRewardedVideoListener
{
    public Button Buy;
    public Button Close;
    public Button Right;
    public Button Left;
    public Button Find;
    public Button ViodeAD;
    public Text NoNoNo;
    /// <summary>
    /// Guards against overlapping purchases: Buy sets it before gold is taken, and it is cleared
    /// only when the flip animation in Buying_Do completes.
    /// </summary>
    public bool Buying;
    public GameObject Card_Back;
    public Text Card_Type;
    public Image Card_Typeimage;
    /// <summary>
    /// Index of the shown pack, 0 normal, 1 rare, 2 epic. The Left and Right handlers keep it in
    /// step with Buy_type.
    /// </summary>
    public int NowBuy_Type;
    public Color Nor_color;
    public Color Rare_color;
    public Color Epic_Color;
    public Card_Type_buy Buy_type;
    public GameObject Respeor;
    /// <summary>
    /// True when the drawn card was already owned and a bonus was saved. Start_Buying and Buying_Do
    /// read it, and it is reset at the end of the flip.
    /// </summary>
    public bool Re;
    public Text Re_Add_Text;
    public Image Quilly_image;
    public Text Quilly_Text;
    /// <summary>
    /// Quality of the last drawn card, taken from Card_Manger. Values 0, 1 and 2 select the normal,
    /// rare and epic badge and bonus text.
    /// </summary>
    public int Quall;
    public GameObject Find_Game;
    public Image ZZ_Card_Image;
    public GameObject Get_Ad_Totast;
    /// <summary>
    /// Price labels: Gold2 shows the current pack, and Gold1 and Gold3 show the neighbouring packs;
    /// a label is empty where there is no neighbour.
    /// </summary>
    public Text Gold1;
    public Text Gold2;
    public Text Gold3;
    /// <summary>
    /// Result panel. Each draw scales it to full size and hands it the card data through
    /// Start_Buying.
    /// </summary>
    public Buying buying;
    public GameObject Card_Ture;
    public enum Card_Type_buy
    {
        Normal,
        rare,
        epic
    }
    // Start is called before the first frame update
    void Start()
    {
        Buy.onClick.AddListener(() => 
        {
            if (Buy_type == Card_Type_buy.Normal)
            {
                // The gold check comes before the Buying check, so with enough gold a click during
                // a running purchase does nothing at all.
                if (Scane_Mess.Instate.Gold >= 100)
                {



                    if (!Buying)
                    {
                        // Zero-duration rotations snap Card_Ture and Card_Back back to unrotated,
                        // undoing the previous flip before a new one starts.
                        Card_Ture.transform.DORotate(new Vector3(0, 0, 0), 0, RotateMode.Fast);
                        Card_Back.transform.DORotate(new Vector3(0, 0, 0), 0, RotateMode.Fast);
                        Buying = true;
                        // Gold is deducted in memory and saved before the draw, so the cost stands
                        // whatever card comes out.
                        Scane_Mess.Instate.Gold -= 100;
                        Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                        // Normal pack odds: 90 in 100 draws a normal card. Otherwise Range(0, 10)
                        // < 7 picks rare, which gives 7 in 100 rare and 3 in 100 epic.
                        if (UnityEngine.Random.Range(0, 100) < 90)
                        {
                            int lirandm = UnityEngine.Random.Range(0, Game_Manger.game_Manger.Nor_card_list.Count);
                            Card_Ctrl card = Game_Manger.game_Manger.Nor_card_list[lirandm];
                            // A card already owned gets one reroll from the same list; only if the
                            // second pick is also owned is the draw treated as a duplicate.
                            if (Game_Manger.game_Manger.Cheak_ISre(card))
                            {
                                lirandm = UnityEngine.Random.Range(0, Game_Manger.game_Manger.Nor_card_list.Count);
                                card = Game_Manger.game_Manger.Nor_card_list[lirandm];
                                if (Game_Manger.game_Manger.Cheak_ISre(card))
                                {
                                    Re = true;
                                    // The bonus is added to a copy of the gold and saved, while
                                    // Scane_Mess.Instate.Gold itself is left unchanged here. For
                                    // example, with 40 left after paying, 100 is saved while
                                    // memory still holds 40.
                                    int y = Scane_Mess.Instate.Gold;
                                    y += 60;
                                    Save.Instance.Save_Data_Gold(y);
                                }
                                else
                                {
                                    // A new entry is created unlocked, appended to the shared
                                    // in-memory list, and the whole list is saved.
                                    Cards_Type cards_Type = new Cards_Type();
                                    cards_Type.card_type = card;
                                    cards_Type.locking = false;
                                    List<Cards_Type> list = Scane_Mess.Instate.card_type_list;
                                    list.Add(cards_Type);
                                    Save.Instance.Save_Data(list);
                                }
                            }
                            else
                            {
                                Cards_Type cards_Type = new Cards_Type();
                                cards_Type.card_type = card;
                                cards_Type.locking = false;
                                List<Cards_Type> list = Scane_Mess.Instate.card_type_list;
                                list.Add(cards_Type);
                                Save.Instance.Save_Data(list);
                            }

                            // Quality and display data come from Card_Manger for the final card,
                            // owned or not. The result panel is scaled up before Start_Buying gets
                            // the card, the duplicate flag and the quality.
                            Quall = Card_Manger.Instance.Get_Card_Quality(card);
                            print(card.ToString());
                            Card_Manger.Card_Mess card_Mess = Card_Manger.Instance.Get_Card_enum(card);
                            ZZ_Card_Image.sprite = card_Mess.image;
                            buying.gameObject.transform.DOScale(new Vector3(1, 1, 0), 0.3f);
                            buying.Start_Buying(card_Mess, Re, Quall);
                        }
                        else if (UnityEngine.Random.Range(0, 10) < 7)
                        {
                            // The rare and epic branches draw once without a reroll; a duplicate
                            // pays 120 or 420 respectively.
                            int lirandm = UnityEngine.Random.Range(0, Game_Manger.game_Manger.RareList.Count);
                            Card_Ctrl card = Game_Manger.game_Manger.RareList[lirandm];
                            if (Game_Manger.game_Manger.Cheak_ISre(card))
                            {
                                Re = true;
                                int y = Scane_Mess.Instate.Gold;
                                y += 120;
                                Save.Instance.Save_Data_Gold(y);
                            }
                            else
                            {
                                Cards_Type cards_Type = new Cards_Type();
                                cards_Type.card_type = card;
                                cards_Type.locking = false;
                                List<Cards_Type> list = Scane_Mess.Instate.card_type_list;
                                list.Add(cards_Type);
                                Save.Instance.Save_Data(list);

                            }
                            Quall = Card_Manger.Instance.Get_Card_Quality(card);
                            Card_Manger.Card_Mess card_Mess = Card_Manger.Instance.Get_Card_enum(card);
                            ZZ_Card_Image.sprite = card_Mess.image;
                            buying.gameObject.transform.DOScale(new Vector3(1, 1, 0), 0.3f);
                            buying.Start_Buying(card_Mess, Re, Quall);
                        }
                        else
                        {
                            int lirandm = UnityEngine.Random.Range(0, Game_Manger.game_Manger.Epic_list.Count);
                            Card_Ctrl card = Game_Manger.game_Manger.Epic_list[lirandm];
                            if (Game_Manger.game_Manger.Cheak_ISre(card))
                            {
                                Re = true;
                                int y = Scane_Mess.Instate.Gold;
                                y += 420;
                                Save.Instance.Save_Data_Gold(y);
                            }
                            else
                            {
                                Cards_Type cards_Type = new Cards_Type();
                                cards_Type.card_type = card;
                                cards_Type.locking = false;
                                List<Cards_Type> list = Scane_Mess.Instate.card_type_list;
                                list.Add(cards_Type);
                                Save.Instance.Save_Data(list);
                            }
                            Quall = Card_Manger.Instance.Get_Card_Quality(card);
                            Card_Manger.Card_Mess card_Mess = Card_Manger.Instance.Get_Card_enum(card);
                            ZZ_Card_Image.sprite = card_Mess.image;
                            buying.gameObject.transform.DOScale(new Vector3(1, 1, 0), 0.3f);
                            buying.Start_Buying(card_Mess, Re, Quall);
                        }
                    }
                }
                else
                {
                    // Not enough gold: a message is typed into NoNoNo over 0.3 s, and Buying and
                    // gold are untouched.
                    NoNoNo.DOText("金币不足", 0.3f);
                }
                
            }
            if (Buy_type == Card_Type_buy.rare)
            {
                if (Scane_Mess.Instate.Gold >= 300)
                {
                    if (!Buying)
                    {
                        Buying = true;
                        Scane_Mess.Instate.Gold -= 300;
                        Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                        // Rare pack odds: 80 in 100 rare, then the rest splits 70/30, giving 14 in
                        // 100 normal and 6 in 100 epic.
                        Get_Card_Buy(Game_Manger.game_Manger.RareList, 80, Game_Manger.game_Manger.Nor_card_list, 6, Game_Manger.game_Manger.Epic_list);
                    }

                }
                else
                {
                    NoNoNo.DOText("金币不足", 0.3f);
                }

            }
            if (Buy_type == Card_Type_buy.epic)
            {
                if (Scane_Mess.Instate.Gold >= 600)
                {
                    if (!Buying)
                    {
                        Buying = true;
                        Scane_Mess.Instate.Gold -= 600;
                        Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                        // Epic pack odds: 80 in 100 epic, 14 in 100 rare and 6 in 100 normal, by
                        // the same split inside Get_Card_Buy.
                        Get_Card_Buy(Game_Manger.game_Manger.Epic_list, 80, Game_Manger.game_Manger.RareList, 10, Game_Manger.game_Manger.Nor_card_list);

                    }
                }
                else
                {
                    NoNoNo.DOText("金币不足", 0.3f);
                }


            }
        });
        Close.onClick.AddListener(()=> 
        {
            gameObject.transform.DOScale(new Vector3(0,0,0),0.3f);
        });
        Right.onClick.AddListener(() => 
        {
            // Packs are laid out with normal in the middle, rare on the left and epic on the
            // right. From normal this moves to epic and hides Right; from rare it returns to
            // normal and shows both arrows. The first branch sets NowBuy_Type to 2, so the check
            // for 1 cannot also run on the same click.
            if (NowBuy_Type == 0)
            {
                Card_Type.text = "史诗卡包";
                Card_Typeimage.color = Epic_Color;
                Gold2.text= "600";
                Gold1.text = "100";
                Gold3.text = "";
                Buy_type = Card_Type_buy.epic;
                NowBuy_Type =2;
                Right.gameObject.SetActive(false);
            }
            if (NowBuy_Type == 1)
            {
                Card_Type.text = "普通卡包";
                Card_Typeimage.color = Nor_color;

                Gold2.text = "100";
                Gold1.text = "300";
                Gold3.text = "600";
                Right.gameObject.SetActive(true);
                Left.gameObject.SetActive(true);
                Buy_type = Card_Type_buy.Normal;
                NowBuy_Type =0;
            }


        });
        Left.onClick.AddListener(() => 
        {
            // Mirror of Right: from normal it moves to rare with Left hidden, and from epic it
            // goes back to normal. The first branch sets 1, so the check for 2 stays false on the
            // same click.
            if (NowBuy_Type == 0)
            {
                Card_Type.text = "稀有卡包";
                Card_Typeimage.color = Rare_color;

                Gold2.text = "300";
                Gold1.text = "";
                Gold3.text = "100";
                Left.gameObject.SetActive(false);
                Buy_type = Card_Type_buy.rare;
                NowBuy_Type = 1;
            }
            if (NowBuy_Type == 2)
            {
                Card_Type.text = "普通卡包";
                Card_Typeimage.color = Nor_color;


                Gold2.text = "100";
                Gold1.text = "300";
                Gold3.text = "600";
                Right.gameObject.SetActive(true);
                Left.gameObject.SetActive(true);
                Buy_type = Card_Type_buy.Normal;
                NowBuy_Type =0;
            }


        });
        Find.onClick.AddListener(()=> 
        {
            // Only opens the Find_Game panel by scaling it up; nothing is bought.
            Find_Game.transform.DOScale(new Vector3(1.3f,1,0),0.3f);
        });

        ViodeAD.onClick.AddListener(() => 
        {
            // Only scales up the Get_Ad_Totast panel; this button shows no ad itself.
            Get_Ad_Totast.transform.DOScale(new Vector3(0.2686875f, 0.2686875f, 0f), 0.3f);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Draws one card for a pack. Card_Que wins with a gail percent chance; otherwise Range(0, 10)
    /// &lt; 7 picks Card_Que2 and the rest goes to Card_Que3, so gail 80 gives 80, 14 and 6 in 100.
    /// Each list must be non-empty, because the index comes from Range(0, Count). Duplicate bonuses
    /// are fixed per branch at 60, 120 and 420, whatever list is passed.
    /// </summary>
    public void Get_Card_Buy(List<Card_Ctrl> Card_Que,int gail,List<Card_Ctrl> Card_Que2,int gail2,List<Card_Ctrl> Card_Que3)
    {
        if (UnityEngine.Random.Range(0, 100) < gail)
        {
            int lirandm = UnityEngine.Random.Range(0, Card_Que.Count);
            Card_Ctrl card = Card_Que[lirandm];
            // As in the normal pack, only the first branch rerolls once before counting a
            // duplicate.
            if (Game_Manger.game_Manger.Cheak_ISre(card))
            {
                lirandm = UnityEngine.Random.Range(0, Card_Que.Count);
                card = Card_Que[lirandm];
                if (Game_Manger.game_Manger.Cheak_ISre(card))
                {
                    Re = true;
                    int y = Scane_Mess.Instate.Gold;
                    y += 60;
                    Save.Instance.Save_Data_Gold(y);
                }
                else
                {
                    Cards_Type cards_Type = new Cards_Type();
                    cards_Type.card_type = card;
                    cards_Type.locking = false;
                    List<Cards_Type> list = Scane_Mess.Instate.card_type_list;
                    print(Scane_Mess.Instate.card_type_list.Count);
                    list.Add(cards_Type);
                    Save.Instance.Save_Data(list);
                }
            }
            else
            {
                Cards_Type cards_Type = new Cards_Type();
                cards_Type.card_type = card;
                cards_Type.locking = false;
                List<Cards_Type> list = Scane_Mess.Instate.card_type_list;
                list.Add(cards_Type);
                Save.Instance.Save_Data(list);
            }
            // Each branch ends the same way: quality and card data come from Card_Manger, the
            // sprite is set, the result panel opens, and Start_Buying is called with the current
            // Re.
            Quall = Card_Manger.Instance.Get_Card_Quality(card);
            print(card.ToString());
            Card_Manger.Card_Mess card_Mess = Card_Manger.Instance.Get_Card_enum(card);
            ZZ_Card_Image.sprite = card_Mess.image;
            buying.gameObject.transform.DOScale(new Vector3(1, 1, 0), 0.3f);
            buying.Start_Buying(card_Mess, Re, Quall);
        }
        else if (UnityEngine.Random.Range(0, 10)<7)
        {
            int lirandm = UnityEngine.Random.Range(0, Card_Que2.Count);
            Card_Ctrl card = Card_Que2[lirandm];
            if (Game_Manger.game_Manger.Cheak_ISre(card))
            {
                Re = true;
                int y = Scane_Mess.Instate.Gold;
                y += 120;
                Save.Instance.Save_Data_Gold(y);
            }
            else
            {
                Cards_Type cards_Type = new Cards_Type();
                cards_Type.card_type = card;
                cards_Type.locking = false;
                List<Cards_Type> list = Scane_Mess.Instate.card_type_list;
                list.Add(cards_Type);
                Save.Instance.Save_Data(list);

            }
            Quall = Card_Manger.Instance.Get_Card_Quality(card);
            Card_Manger.Card_Mess card_Mess = Card_Manger.Instance.Get_Card_enum(card);
            ZZ_Card_Image.sprite = card_Mess.image;
            buying.gameObject.transform.DOScale(new Vector3(1, 1, 0), 0.3f);
            buying.Start_Buying(card_Mess, Re, Quall);
        }
        else
        {
            int lirandm = UnityEngine.Random.Range(0, Card_Que3.Count);
            Card_Ctrl card = Card_Que3[lirandm];
            if (Game_Manger.game_Manger.Cheak_ISre(card))
            {
                Re = true;
                int y = Scane_Mess.Instate.Gold;
                y += 420;
                Save.Instance.Save_Data_Gold(y);
            }
            else
            {
                Cards_Type cards_Type = new Cards_Type();
                cards_Type.card_type = card;
                cards_Type.locking = false;
                List<Cards_Type> list = Scane_Mess.Instate.card_type_list;
                list.Add(cards_Type);
                Save.Instance.Save_Data(list);
            }
            Quall = Card_Manger.Instance.Get_Card_Quality(card);
            Card_Manger.Card_Mess card_Mess = Card_Manger.Instance.Get_Card_enum(card);
            ZZ_Card_Image.sprite = card_Mess.image;
            buying.gameObject.transform.DOScale(new Vector3(1, 1, 0), 0.3f);
            buying.Start_Buying(card_Mess, Re, Quall);
        }
    }

    /// <summary>
    /// Plays the reveal. Both card objects scale to their display size, then the back turns to -90
    /// degrees in 0.5 s while the front turns to -180 in 1 s. Everything after that waits for the
    /// front's rotation to finish.
    /// </summary>
    public void Buying_Do()
    {
        Respeor.SetActive(false);
        Card_Ture.transform.DOScale(new Vector3(0.15f,0.5131f,0.5917f), 0.3f);
        Card_Back.transform.DOScale(new Vector3(0.15f, 0.5131f, 0.5917f), 0.3f).OnComplete(() =>
        {
            Card_Back.transform.DORotate(new Vector3(0, -90, 0), 0.5f, RotateMode.Fast);
            Card_Ture.transform.DORotate(new Vector3(0, -180, 0), 1f, RotateMode.Fast).OnComplete(() =>
            {
                // Clearing Buying here is what lets the next purchase start, and it happens only
                // after the full flip.
                Buying = false;
                Quilly_image.gameObject.SetActive(false);
                // For a duplicate, Respeor shows the bonus text chosen by quality, +60, +120 or
                // +420; a quality outside 0 to 2 leaves the old text.
                if (Re)
                {
                    Respeor.SetActive(true);
                    if (Quall == 0)
                    {
                        Re_Add_Text.text = "+60";
                    }
                    if (Quall == 1)
                    {
                        Re_Add_Text.text = "+120";
                    }
                    if (Quall == 2)
                    {
                        Re_Add_Text.text = "+420";
                    }
                }
                // Re is reset so the next draw starts as not a duplicate.
                Re = false;
                Quilly_image.gameObject.SetActive(true);
                if (Quall == 0)
                {
                    Quilly_image.color = Nor_color;
                    Quilly_Text.text = "普通";
                }
                if (Quall == 1)
                {
                    Quilly_image.color = Rare_color;
                    Quilly_Text.text = "稀有";
                }
                if (Quall == 2)
                {
                    Quilly_image.color = Epic_Color;
                    Quilly_Text.text = "史诗";
                }
                // Refreshes the card collection view through the first Cards_Main_manger found in
                // the scene, so the new card shows up there.
                FindObjectOfType<Cards_Main_manger>().Updata_This();
            });



        });
    }



    /// <summary>
    /// Each listener callback here only requests a new video load with an empty config; onReward
    /// grants nothing in this class.
    /// </summary>
    public void onRewardedVideoAdLoaded(string placementId)
    {
        Dictionary<string, string> loadConfig = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", loadConfig);
    }

    public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
    {
        Dictionary<string, string> loadConfig = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", loadConfig);
    }

    public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> loadConfig = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", loadConfig);
    }

    public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> loadConfig = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", loadConfig);
    }

    public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
    {
        Dictionary<string, string> loadConfig = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", loadConfig);
    }

    public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> loadConfig = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", loadConfig);
    }

    public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> loadConfig = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", loadConfig);
    }

    public void onReward(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> loadConfig = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", loadConfig);
    }
}
