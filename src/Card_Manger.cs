/*
 * Runs the player's hand of card UI objects: it keeps them in order in the Cards array, fans them
 * out or stows them with DOTween, and adds, removes and tops up cards. Opening the hand (by the
 * button, the Space key or Beyond_Cards) zooms the camera out, calls Time_Low and fans the cards
 * by count in Card_Root_out_Anim. Card_GO_Back reverses this, and it restores normal time and
 * clears Now_Roll_Out and Cando_Button only when its final rotation tween completes. The button
 * and the Space key check these two flags before acting. Each change to Cards rebuilds the array
 * and then calls Card_Updata_Index. Lookup methods map a Card_Ctrl to display text, a sprite and a
 * quality tier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Card_Manger : MonoBehaviour
{
    /// <summary>
    /// Start fills this with the names of Card_Ctrl in enum order, and Get_card_index returns
    /// positions in it. Names are appended to whatever the list already holds, so a position equals
    /// the enum order only when the list starts empty.
    /// </summary>
    public List<string> Card_type_list;
    /// <summary>
    /// Set by Beyond_Cards and cleared when Bey_Card_Do finishes placing the extra card.
    /// </summary>
    public bool Beyond;
    /// <summary>
    /// The hand in display order. Each card needs Card, DragUI and RectTransform components, and
    /// its Card.Card_index is kept equal to its slot here. Methods here never resize it in place;
    /// they build a new array and assign it.
    /// </summary>
    public GameObject[] Cards;
    public GameObject[] Card_icon;
    /// <summary>
    /// Opens or closes the hand. Its first child's Image is faded in when the hand opens and faded
    /// out when it closes.
    /// </summary>
    public Button Card_rool_out;
    /// <summary>
    /// Set in Awake so that other scripts can reach the manager during their own Start.
    /// </summary>
    public static Card_Manger Instance;
    /// <summary>
    /// Zoomed to orthographic size 7.5 and moved to y -1.23 while the hand is out, and set back to
    /// 6 and y 0 when it is stowed.
    /// </summary>
    public Camera camera;
    /// <summary>
    /// Hidden while the hand is out and shown again when it is stowed.
    /// </summary>
    public GameObject Move_UI;
  

    /// <summary>
    /// Built by Init_Card at Start as a table that pairs each Card_Ctrl with a fixed number.
    /// </summary>
    public List<Card_index> Card_All_Index;
    /// <summary>
    /// Prefab for a card that flies toward the hand; it needs a Go_CardPack component.
    /// </summary>
    public GameObject New_Card;

    /// <summary>
    /// Faded to partial, full or zero alpha by Show_Delet_Obj.
    /// </summary>
    public Image Delete_obj;

    /// <summary>
    /// When true, Start does not seed the hand from Scane_Mess.
    /// </summary>
    public bool IsMainCtiy;

    public bool Is_Teatching;

    public GameObject gameeee;


 /// <summary>
 /// True from Card_Roll_Out until a stow animation completes; the button uses it to choose between
 /// opening and closing.
 /// </summary>
 [HideInInspector]public bool Now_Roll_Out;

    /// <summary>
    /// Scaled to zero when the hand is stowed with animation.
    /// </summary>
    public GameObject Card_Mess_game;

    /// <summary>
    /// The extra card held above the hand, set by Beyond_Cards and destroyed by Bey_Card_Do.
    /// </summary>
    public GameObject Bey_Card;

    /// <summary>
    /// Hidden once Bey_Card_Do has placed the extra card.
    /// </summary>
    public GameObject Dont_Move_cards;

    /// <summary>
    /// Prefab instantiated for each card added to Cards.
    /// </summary>
    public GameObject Card_Perfet;

    public GameObject Card222;
    public GameObject No_find;

    /// <summary>
    /// Get_Card_enum reads indices 0 to 14 from this array, so it needs at least 15 sprites.
    /// </summary>
    public Sprite[] Images;

    /// <summary>
    /// Scratch reference reused by Init_Card for each entry it builds.
    /// </summary>
    private Card_index card_Index;

    /// <summary>
    /// Blocks the button and the Space key while an open or stow animation runs. Tween callbacks
    /// set it back to true.
    /// </summary>
    public bool Cando_Button = true;
    
    void Awake()
    {
        Instance = this;
       
    }
    // Start is called before the first frame update
    void Start()
    {
        // Init_Card adds to this list, so the list must exist before that call.
        Card_All_Index = new List<Card_index>();
        Init_Card();

        // Fills the name list that Get_card_index and Get_Card_Quality search; lookups made before
        // this point would see no names.
        foreach (string name in Enum.GetNames(typeof(Card_Ctrl)))
        {
            Card_type_list.Add(name);
        }
       
       
        // During the tutorial the tutorial steps run first. The hand then toggles only if no
        // animation holds Cando_Button false.
        Card_rool_out.onClick.AddListener(() =>
            {
                // Types 0 and 1 each trigger a different tutorial step when the button is pressed.
                if (Is_Teatching&&Teaching_Take.Instace.Types ==0)
                {
                    FindObjectOfType<Teaching_Take>().DoTake3();
                }

                if (Is_Teatching&&Teaching_Take.Instace.Types ==1)
                {
                    FindObjectOfType<Teaching_Take>().DoTake6();
                }
                if (Cando_Button)
                {
                   

                    if (!Now_Roll_Out)
                    {
                        Card_Roll_Out(Cards.Length);
                    }
                    else
                    {
                        Card_GO_Back(Cards.Length);
                    }

                 
                  
                }
            });
        // Numbers any cards already placed in Cards before cards are seeded below.
        Card_Updata_Index();

        // In the main city the hand keeps only its preset cards.
        if (IsMainCtiy)
        {
            return;
        }
        
        
            // Adds up to three starting cards from the scene data and skips slots set to Noon.
            // Add_Card also plays a stow animation for each card it adds.
            if (FindObjectOfType<Scane_Mess>() != null)
            {
                if (Scane_Mess.Instate.card1 != Card_Ctrl.Noon)
                {
                    Add_Card(Scane_Mess.Instate.card1);
                }

                if (Scane_Mess.Instate.card2 != Card_Ctrl.Noon)
                {
                    Add_Card(Scane_Mess.Instate.card2);
                }

                if (Scane_Mess.Instate.card3 != Card_Ctrl.Noon)
                {
                    Add_Card(Scane_Mess.Instate.card3);
                }
            }


          

    }

    public void WaitCreat()
    {
       
        
    }

    public List<GameObject> New_Cardslist = new List<GameObject>();
    /// <summary>
    /// Spawns at most one flying card per call, starting at the screen position of pos. The first
    /// branch runs while in-hand plus in-flight cards number fewer than 4. The second runs only for
    /// a full hand of 4 with nothing in flight. The two conditions cannot both hold. For example,
    /// with 2 in hand and 1 in flight, 3 &lt; 4 spawns a card; with 3 in hand and 1 in flight,
    /// neither branch runs.
    /// </summary>
    public void Add_New_Card(GameObject pos, Card_Ctrl type)
    {
        if (New_Cardslist.Count + Instance.Cards.Length < 4)
        {
           // Converts the world position with Camera.main, not the camera field, so the start
           // point is measured through the main camera.
           Vector3 screen_Pos = Camera.main.WorldToScreenPoint(pos.transform.position);
           GameObject flying_Card = Instantiate(New_Card);
           // Parents the flying card to this object's parent, so it is a sibling of the hand
           // rather than one of the cards under it.
           flying_Card.transform.parent = transform.parent.transform;
          
           flying_Card.GetComponent<Go_CardPack>().Go_Cards(screen_Pos,type);
           // Tracked so that the count check above also counts cards still in flight.
           New_Cardslist.Add(flying_Card);
        }

        if (New_Cardslist.Count == 0 && Instance.Cards.Length == 4)
        {
            Vector3 screen_Pos = Camera.main.WorldToScreenPoint(pos.transform.position);
            GameObject flying_Card = Instantiate(New_Card);
            flying_Card.transform.parent = transform.parent.transform;
          
            flying_Card.GetComponent<Go_CardPack>().Go_Cards(screen_Pos,type);
            New_Cardslist.Add(flying_Card);
        }

      
    }
    // Update is called once per frame
    void Update()
    {
       


        // Space only opens the hand; it never closes it.
        if (Input.GetKeyDown(KeyCode.Space) && Cando_Button && !Now_Roll_Out)
        {
            Card_Roll_Out(Cards.Length);
        }
       

        
        // Shows the toggle button only while the hand holds at least one card.
        if (Cards.Length!=0)
        {
            if (!Card_rool_out.gameObject.active)
            {
                Card_rool_out.gameObject.SetActive(true);
            }
        }
        else
        {
            if (Card_rool_out.gameObject.active)
            {
                Card_rool_out.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With showed false the image fades out. With showed true it fades to 0.3 alpha, or to full
    /// alpha when shwoall is also true. Each fade takes 0.5 seconds.
    /// </summary>
    public void Show_Delet_Obj(bool showed, bool shwoall = false)
    {
      
        if (showed)
        {
            if (!shwoall)
            {
                Delete_obj.DOFade(0.3f, 0.5f);
            }
            else
            {
                Delete_obj.DOFade(1f, 0.5f);
            }
        }
        else
        {
            Delete_obj.DOFade(0, 0.5f);
        }
    }

    /// <summary>
    /// Opens the hand. It locks the button before the fan animation starts, and the tween for the
    /// last card in Card_Root_out_Anim unlocks it. num should equal Cards.Length, because that
    /// method picks its layout and its indices by this count.
    /// </summary>
    public void Card_Roll_Out(int num)
    {
        Move_UI.SetActive(false);
        // Paired with Time_Normal, which the stow methods call once their animation completes.
        Time_manger.time_Manger.Time_Low(false);
        camera.DOOrthoSize(7.5f, 0.5f);
        camera.transform.DOMoveY(-1.23f, 0.5f);
        Now_Roll_Out = true;
        Cando_Button = false;

        // Delays the button fade so it starts 0.3 seconds into the camera zoom.
        StartCoroutine(WaitCanSee());
        
       
       
        Card_Root_out_Anim(num);

       
      
      
        
    }

    IEnumerator WaitCanSee()
    {
        yield return new WaitForSeconds(0.3f);
        Card_rool_out.transform.GetChild(0).GetComponent<Image>().DOFade(0.5f, 0.5f);
    }

    /// <summary>
    /// Turns dragging on or off on every card and shows or hides each card's first child to match.
    /// The stow methods turn it off, and the last tween of a fan animation turns it back on.
    /// </summary>
    public void CanRo(bool can)
    {
        foreach (var card in Cards)
        {
           
            
            card.GetComponent<DragUI>().enabled =can;
           
        }
        
        
        foreach (var card in Cards)
        {
           card.transform.GetChild(0).gameObject.SetActive(can);
           
           
        }
    }

    public void Card_Replace(GameObject be_replaced, GameObject Replaced)
    {
        
      
        
       
    }

    /// <summary>
    /// Stows the hand: it restores the camera and Move_UI, blocks dragging and the button, and
    /// slides every card to local (800, 100). The card rotations run for 0.6 seconds, longer than
    /// the 0.4-second slide.
    /// </summary>
    public void Card_GO_Back(int num)
    {
        Move_UI.SetActive(true);
        // Shrinks the card detail panel to zero, hiding it while the hand is stowed.
        Card_Mess_game.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.3f);
        camera.DOOrthoSize(6f, 0.5f);
        camera.transform.DOMoveY(0, 0.5f);
        Cando_Button = false;
        CanRo(false);
        Card_rool_out.transform.GetChild(0).GetComponent<Image>().DOFade(0, 0.3f);
        foreach (var card in Cards)
        {
            card.GetComponent<RectTransform>().DOLocalMove(new Vector3(800, 100, 0), 0.4f);
          
        }

       
      
        
        // num is the number of cards. Each case ends with a callback on one tween that restores
        // normal time and clears both flags, so a new toggle cannot begin while cards are still
        // turning.
        switch (num)
        {
            // With no cards nothing is animated, so the state resets at once. Card_Root_out_Anim
            // relies on this to close the hand after the last card is removed.
            case 0:
              
                Time_manger.time_Manger.Time_Normal();


                Now_Roll_Out = false;
                Cando_Button = true;
                break;
            case 1:
                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 90), 0.6f)
                    .OnComplete(() =>
                    {
                        Time_manger.time_Manger.Time_Normal();
                    
                        Now_Roll_Out = false;
                        Cando_Button = true;
                    });
                break;
            case 2:

                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 100), 0.6f);
                Cards[1].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 90), 0.6f).OnComplete(() =>
                {
                    Time_manger.time_Manger.Time_Normal();
                    Now_Roll_Out = false;
                    Cando_Button = true;
                });

                break;
            case 3:
                
                // This callback unlocks the button early, at the same time as the Cards[1]
                // callback below; both tweens take 0.6 seconds.
                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 100), 0.6f).OnComplete(() =>
                {
                    Cando_Button = true;
                });
                Cards[2].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 90), 0.6f);
                Cards[1].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 80), 0.6f).OnComplete(() =>
                {
                    Time_manger.time_Manger.Time_Normal();
                    Now_Roll_Out = false;
                    Cando_Button = true;
                });
                break;
            case 4:
                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 100), 0.6f);
                Cards[1].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 90), 0.6f);
                Cards[2].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 80), 0.6f);
                Cards[3].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 90), 0.6f)
                    .OnComplete(() =>
                    {
                        Time_manger.time_Manger.Time_Normal();
                        
                        Now_Roll_Out = false;
                        Cando_Button = true;
                    });


                break;
        }
        
     
    }
    /// <summary>
    /// Same flow as Card_GO_Back, but the camera, the slide to x 758 and the button fade take no
    /// time. The card rotations still take 0.5 seconds, and their final callback restores time and
    /// the flags. It does not touch Card_Mess_game, and it has no case for an empty hand.
    /// </summary>
    public void Card_GO_Back_No_Anim(int num)
    {
        Move_UI.SetActive(true);
        camera.DOOrthoSize(6f, 0);
        camera.transform.DOMoveY(0, 0);
        Cando_Button = false;
        CanRo(false);
        Card_rool_out.transform.GetChild(0).GetComponent<Image>().DOFade(0, 0);
        foreach (var card in Cards)
        {
            card.GetComponent<RectTransform>().DOLocalMove(new Vector3(758, 100, 0), 0);

        }




        switch (num)
        {
           
            case 1:
                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 90), 0.5f)
                    .OnComplete(() =>
                    {
                        Time_manger.time_Manger.Time_Normal();
                      
                        Now_Roll_Out = false;
                        Cando_Button = true;
                    });
                break;
            case 2:

                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 100), 0.5f);
                Cards[1].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 90), 0.5f).OnComplete(() =>
                {
                    Time_manger.time_Manger.Time_Normal();
                   
                    Now_Roll_Out = false;
                    Cando_Button = true;
                });

                break;
            case 3:
                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 100), 0.5f).OnComplete(() =>
                {
                    Cando_Button = true;
                });
                Cards[2].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 90), 0.5f);


                Cards[1].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 80), 0.5f).OnComplete(() =>
                {
                    Time_manger.time_Manger.Time_Normal();
                   
                    Now_Roll_Out = false;
                    Cando_Button = true;
                });
                break;
            case 4:
                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 100), 0.5f);
                Cards[1].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 90), 0.5f);
                Cards[2].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 80), 0.5f);
                Cards[3].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 90), 0.5f)
                    .OnComplete(() =>
                    {
                        Time_manger.time_Manger.Time_Normal();
                      
                        Now_Roll_Out = false;
                        Cando_Button = true;
                    });
                break;
          
        }
    }

    /// <summary>
    /// 卡片的逻辑
    /// </summary>

    //卡片上留
    public void Beyond_Cards(GameObject beyond)
    {
        // Kept so that Bey_Card_Do can later place this card into the hand.
        Bey_Card = beyond;
       float x = -150;
       
       // Enlarges the card and lifts it to (-150, 100), above the fanned hand. Show_Mess runs only
       // after the 0.5-second move finishes.
       beyond.GetComponent<RectTransform>().DOScale(new Vector3(2.4f,3.1f,0),0.5f);
       
       
       beyond.GetComponent<RectTransform>().DOLocalMove(new Vector3(x, 100, 0), 0.5f).OnComplete(() =>
       {
           beyond.GetComponent<Go_CardPack>().Show_Mess();
       });
       
       
       
        // Opens the hand so the current cards fan out while the extra card is shown.
        Card_Roll_Out(Cards.Length);
        Beyond = true;


    }

    /// <summary>
    /// Places the held extra card into the fourth slot of the hand. It does nothing when no card is
    /// held. Card_Root_out_Anim_Re moves Cards[0] to Cards[2] into the four-card layout. When the
    /// extra card's 0.7-second rotation completes, Add_Re lays out Cards[3], so by then Cards must
    /// hold at least four entries.
    /// </summary>
    public void Bey_Card_Do()
    {
        if (Bey_Card != null)
        {
            Bey_Card.GetComponent<Go_CardPack>().End_Mess();
            Bey_Card.gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(270,-367),0.7f);
            Bey_Card.GetComponent<RectTransform>().DOScale(new Vector3(2.8f,3.6f,0),0.8f);
            Card_Root_out_Anim_Re();
            

            Bey_Card.gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0,0,-33), 0.7f).OnComplete(
                () =>
                {
                    // Runs before the extra card is destroyed, so it can animate Cards[3] while
                    // that card is on screen.
                    Add_Re();
                    Instance.Beyond = false;
                    New_Cardslist.Remove(Bey_Card);
                    Destroy(Bey_Card);
                    Instance.Dont_Move_cards.SetActive(false);
                });
        }
    }

    /// <summary>
    /// Appends one card of the given type to the end of the hand, renumbers the hand, and then
    /// stows the hand with the new count. No_Anim picks the stow variant whose camera and slide
    /// take no time.
    /// </summary>
    public void Add_Card(Card_Ctrl card_Ctrl, bool No_Anim = false)
    {
        GameObject beyond_Cards = Instantiate(Card_Perfet);
        GameObject[] old = Cards;
        // Copies the hand into an array one slot longer. The new card goes in the last slot, so
        // existing cards keep their indices; for example, 2 cards become 3 and the new card gets
        // index 2.
        GameObject[] beyondcarss = new GameObject[Cards.Length + 1];
        for (int i = 0; i < old.Length; i++)
        {
            beyondcarss[i] = Cards[i];
        }

        beyond_Cards.GetComponent<Card>().card_Catrl = card_Ctrl;
        beyond_Cards.transform.parent = transform;
        // Sets the hand-card size; Bey_Card_Do tweens the extra card to a similar scale.
        beyond_Cards.transform.localScale = new Vector3(2.73f, 3.66f, 0);
        beyondcarss[Cards.Length] = beyond_Cards;
        Cards = beyondcarss;

        Card_Updata_Index();
        if (!No_Anim)
        {
            Card_GO_Back(Cards.Length);
        }
        else
        {
            Card_GO_Back_No_Anim(Cards.Length);
        }
    }

    /// <summary>
    /// Builds and appends a card just as Add_Card does, but does not stow or move the hand, so the
    /// caller decides the layout.
    /// </summary>
    public void Add_Card_Re(Card_Ctrl card_Ctrl,int num)
    {
        GameObject beyond_Cards = Instantiate(Card_Perfet);
        GameObject[] old = Cards;
        GameObject[] beyondcarss = new GameObject[Cards.Length + 1];
        for (int i = 0; i < old.Length; i++)
        {
            beyondcarss[i] = Cards[i];
        }

        beyond_Cards.GetComponent<Card>().card_Catrl = card_Ctrl;
        beyond_Cards.transform.parent = transform;
        beyond_Cards.transform.localScale = new Vector3(2.73f, 3.66f, 0);
        beyondcarss[Cards.Length] = beyond_Cards;
        Cards = beyondcarss;

        Card_Updata_Index();
    }

    /// <summary>
    /// Tweens the material's outline alpha to 1 over 0.7 seconds.
    /// </summary>
    public void Card_Move(Material material)
    {
        material.DOFloat(1, "_OutlineBaseAlpha", 0.7f).OnComplete(() =>
         {
             
         });
    }

    /// <summary>
    /// Removes the card at slot dex. It increments the card counter on Total, calls the card's Des,
    /// and fades the material's _FadeAmount to 1 over 0.7 seconds, then destroys the card and any
    /// DragUI icon. Update_Cards runs at once, so the card leaves Cards and the rest re-fan while
    /// it is still fading. With re set to true the re-fan is skipped.
    /// </summary>
    public void Card_Des(Material material,int dex,GameObject card, bool re= false)
    {
        Total.total.Card_num++;
        card.GetComponent<Card>().Des();
        
        material.DOFloat(1, "_FadeAmount", 0.7f).OnComplete(() =>
        {
            if (card.GetComponent<DragUI>().Icon != null)
                Destroy(card.GetComponent<DragUI>().Icon.gameObject);
            Destroy(card);
        });
        Update_Cards(dex,re);
       
    }
    
    /// <summary>
    /// Waits 1 second, then tops up the hand.
    /// </summary>
    public void Supple_Cards()
    {
        Invoke("Supple_Card_True",1);
    }

    public void Supple_Card_True()
    {
        List<Cards_Type> cards_Types = Scane_Mess.Instate.card_type_list;
        
        // Cards.Length does not change inside this loop, because Add_New_Card only adds cards in
        // flight. The loop runs 4 - Cards.Length times, and Add_New_Card's own check limits how
        // many cards spawn. For example, with 1 card in hand and none in flight, it runs three
        // times and spawns three flying cards.
        for (int i = 0; i < 4 -Cards.Length ; i++)
        {
            
            // Picks a type at random from the scene's list; the int form of Random.Range never
            // returns its upper bound, so any entry can be chosen.
            Instance.Add_New_Card(gameObject,cards_Types[UnityEngine.Random.Range(0,cards_Types.Count)].card_type);
            
        }
      
       
    }

    /// <summary>
    /// Removes slot dex by copying the other cards into an array one shorter. For example, with 4
    /// cards and dex 1, the new array holds the old cards 0, 2 and 3. Cards must not be empty. The
    /// method then renumbers the hand and, unless Re is true, re-fans it for the new count.
    /// </summary>
    public void Update_Cards(int dex,bool Re= false)
    {
        GameObject[] oldarry = Cards;
        GameObject[] newarry = new GameObject[Cards.Length - 1];

        for (int i = 0; i < oldarry.Length; i++)
        {
            if (i < dex)
            {
                newarry[i] = oldarry[i];
            }

            if (i > dex)
            {
                newarry[i - 1] = oldarry[i];
            }
        }
        Cards = newarry;
        
        Card_Updata_Index();
        if (!Re)
        {
            Card_Root_out_Anim(Cards.Length);
        }
        

    }

    /// <summary>
    /// Writes each card's array position into its Card_index. Every method that rebuilds Cards
    /// calls this, which keeps the index a card passes back as dex in line with its slot.
    /// </summary>
    public void Card_Updata_Index()
    {
        for (int i = 0; i < Cards.Length; i++)
        {
            Cards[i].gameObject.GetComponent<Card>().Card_index = i;
        }
    }
  

    /// <summary>
    /// Moves only Cards[0] to Cards[2] into their slots from the four-card layout and leaves slot 3
    /// free for Add_Re. It needs at least three cards, and the button stays locked because none of
    /// these callbacks clears it.
    /// </summary>
    public void Card_Root_out_Anim_Re()
    {
        Cards[0].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-509, -395), 0.6f);
        Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 33), 0.6f).OnComplete(() =>
        {
            // Records the resting position, angle and limit only after the tween finishes; the
            // Card component uses these values.
            Cards[0].GetComponent<Card>().Pos = Cards[0].gameObject.GetComponent<RectTransform>().localPosition;
            Cards[0].GetComponent<Card>().Angle = 33;
            Cards[0].GetComponent<Card>().Limit_Pos = -400;
        });

        
        Cards[1].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-358, -336), 0.6f);
        Cards[1].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 10), 0.6f).OnComplete(() =>
        {
            Cards[1].GetComponent<Card>().Pos = Cards[1].gameObject.GetComponent<RectTransform>().localPosition;
            Cards[1].GetComponent<Card>().Angle = 10;
            Cards[1].GetComponent<Card>().Limit_Pos = -340;
        });


        
        Cards[2].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-162, -330), 0.6f);
        Cards[2].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, -10), 0.6f).OnComplete(() =>
        {
            Cards[2].GetComponent<Card>().Pos = Cards[2].gameObject.GetComponent<RectTransform>().localPosition;
            Cards[2].GetComponent<Card>().Angle = -10;
            Cards[2].GetComponent<Card>().Limit_Pos = -332;
        });
       
    }

    /// <summary>
    /// Snaps Cards[3] to the fourth slot at -20 degrees, then turns it to -33 over 0.3 seconds.
    /// When that finishes it turns dragging and the button back on, which completes the extra-card
    /// placement.
    /// </summary>
    public void Add_Re()
    {
        Cards[3].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-6, -396), 0);
        Cards[3].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, -20), 0);

        Cards[3].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, -33), 0.3f).OnComplete(() =>
        {
            CanRo(true);
            Cando_Button = true;
            
            Cards[3].GetComponent<Card>().Pos = Cards[3].gameObject.GetComponent<RectTransform>().localPosition;
            Cards[3].GetComponent<Card>().Angle = -33;
            Cards[3].GetComponent<Card>().Limit_Pos =-400;
            
            
         });

    }
    /// <summary>
    /// Fans the hand into a fixed layout chosen by card count, from 0 to 4. Each card gets a local
    /// position and angle. When its rotation finishes, Pos, Angle and Limit_Pos are stored on the
    /// card. Only the callback of the last card listed turns dragging and the button back on.
    /// </summary>
    public void Card_Root_out_Anim(int num)
    {
       
        switch (num)
        {
            // With an empty hand it unlocks and stows at once. Card_GO_Back(0) then restores
            // normal time and clears Now_Roll_Out.
            case 0: 
                CanRo(true);
                Cando_Button = true;
                Card_GO_Back(Cards.Length);
                break;
            case 1:
                // Captured before the tween starts, so the callback writes to this card even if
                // Cards is rebuilt before the tween completes.
                Card card_1 = Cards[0].GetComponent<Card>();
                // The rotation and the move below both last 0.6 seconds, so they finish together
                // even though the callback is attached first.
                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 0), 0.6f).OnComplete(() =>
                {
                    CanRo(true);
                    Cando_Button = true;
                    card_1.Pos = card_1.gameObject.GetComponent<RectTransform>().localPosition;
                    card_1.Angle = 0;
                    Cards[0].GetComponent<Card>().Limit_Pos =-400;
                });
                Cards[0].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-301, -396), 0.6f);
               
               
              
               
                break;

            case 2:

                Cards[0].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-426, -378), 0.6f);
                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 10), 0.6f).OnComplete(() =>
                {
                    Cards[0].GetComponent<Card>().Pos = Cards[0].gameObject.GetComponent<RectTransform>().localPosition;
                    Cards[0].GetComponent<Card>().Angle = 10;
                    
                    Cards[0].GetComponent<Card>().Limit_Pos =-400;
                });


                Cards[1].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-252, -385), 0.6f);
                Cards[1].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, -10), 0.6f).OnComplete(() =>
                {
                    CanRo(true);
                    Cando_Button = true;
                    Cards[1].GetComponent<Card>().Pos = Cards[1].gameObject.GetComponent<RectTransform>().localPosition;
                    Cards[1].GetComponent<Card>().Angle = -10;
                    
                    Cards[1].GetComponent<Card>().Limit_Pos =-400;
                });
             
              
                
                break;

            case 3:
                Cards[0].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-406, -384), 0.6f);

                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 33), 0.6f).OnComplete(() =>
                {
                    Cards[0].GetComponent<Card>().Pos = Cards[0].gameObject.GetComponent<RectTransform>().localPosition;
                    Cards[0].GetComponent<Card>().Angle = 33;
                    Cards[0].GetComponent<Card>().Limit_Pos =-400;
                    
                });
             
               
                Cards[1].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-258, -336), 0.6f);
                Cards[1].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 10), 0.6f).OnComplete(() =>
                {

                    Cards[1].GetComponent<Card>().Pos = Cards[1].gameObject.GetComponent<RectTransform>().localPosition;
                    Cards[1].GetComponent<Card>().Angle = 10;
                    Cards[1].GetComponent<Card>().Limit_Pos =-345;
                });
              
                
               
                Cards[2].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-101, -373), 0.6f);
                Cards[2].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, -10), 0.6f).OnComplete(() =>
                {
                    CanRo(true);
                    Cando_Button = true;
                    Cards[2].GetComponent<Card>().Pos = Cards[2].gameObject.GetComponent<RectTransform>().localPosition;
                    Cards[2].GetComponent<Card>().Angle = -10;
                    
                    Cards[2].GetComponent<Card>().Limit_Pos =-400;
                });
             
                break;

            case 4:
                // In the four-card layout, x steps from -509 to -6 while the angle goes 33, 10,
                // -10, -33, so the outer cards tilt most. Limit_Pos is -400 for the outer cards
                // and -340 and -332 for the inner two.
                Cards[0].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-509, -395), 0.6f);
                Cards[0].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 33), 0.6f).OnComplete(() =>
                {
                    Cards[0].GetComponent<Card>().Pos = Cards[0].gameObject.GetComponent<RectTransform>().localPosition;
                    Cards[0].GetComponent<Card>().Angle = 33;

                    Cards[0].GetComponent<Card>().Limit_Pos =-400;
                });
         
                Cards[1].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-358, -336), 0.6f);
                Cards[1].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 10), 0.6f).OnComplete(() =>
                {
                   
                    Cards[1].GetComponent<Card>().Pos = Cards[1].gameObject.GetComponent<RectTransform>().localPosition;
                    Cards[1].GetComponent<Card>().Angle = 10;
                    
                    Cards[1].GetComponent<Card>().Limit_Pos =-340;
                });
                


                Cards[2].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-162, -330), 0.6f);
                Cards[2].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, -10), 0.6f).OnComplete(() =>
                {
                    
                    Cards[2].GetComponent<Card>().Pos = Cards[2].gameObject.GetComponent<RectTransform>().localPosition;
                    Cards[2].GetComponent<Card>().Angle = -10;
                    Cards[2].GetComponent<Card>().Limit_Pos =-332;
                });
                


                Cards[3].gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-6, -396), 0.6f);
                Cards[3].gameObject.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, -33), 0.6f).OnComplete(() =>
                {

                    CanRo(true);
                    Cando_Button = true;
                    Cards[3].GetComponent<Card>().Pos = Cards[3].gameObject.GetComponent<RectTransform>().localPosition;
                    Cards[3].GetComponent<Card>().Angle = -33;
                    Cards[3].GetComponent<Card>().Limit_Pos =-400;
                });
                break;

        }
    }


    /// <summary>
    /// Places Card222 at the given x and y with z set to 0.
    /// </summary>
    public void Cards_Set(Vector3 vector3)
    {
        Card222.transform.position = new Vector3(vector3.x, vector3.y, 0);

    }

    public void Dont_Find()
    {
        No_find.SetActive(true);
    }

    /// <summary>
    /// Builds a new Card_Mess for the given card type: a sprite from Images, a name, a description,
    /// a second line of text and a category tag in Tile. Types not listed here, such as Noon,
    /// return null, and callers must handle that.
    /// </summary>
    public Card_Mess Get_Card_enum(Card_Ctrl card_Ctrl)
    {
        Card_Mess card_Mess = null;
        
        switch (card_Ctrl)
        {
            //红阶
            case Card_Ctrl.Att_Card:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[0];
                card_Mess.Cards_Name = "攻击卡";
                card_Mess.Card_mess = "对敌人造成一点伤害";
                card_Mess.Card_Boom = "它来自最古老的攻击手段";
                card_Mess.Tile = "Attack";
                break;
            case Card_Ctrl.Att_Super:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[1];
                card_Mess.Cards_Name = "伤害卡";
                card_Mess.Card_mess = "对敌人造成三点伤害";
                card_Mess.Card_Boom = "似乎这更有力量";
                card_Mess.Tile = "Attack";
                break;
            case Card_Ctrl.Add_Heath_Card:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[2];
                card_Mess.Cards_Name = "小血瓶";
                card_Mess.Card_mess = "为自己恢复一点生命";
                card_Mess.Card_Boom = "对自己好一点";
                card_Mess.Tile = "Buff";
                break;
            case Card_Ctrl.Add_Heath_Super:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[3];
                card_Mess.Cards_Name = "大血瓶";
                card_Mess.Card_mess = "为自己恢复三点生命";
                card_Mess.Card_Boom = "对自己好三点";
                card_Mess.Tile = "Buff";
                break;
            case Card_Ctrl.Gold_Sword:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[4];
                card_Mess.Cards_Name = "金剑";
                card_Mess.Card_mess = "这把剑的攻击力是2";
                card_Mess.Card_Boom = "剑柄上写着呢";
                card_Mess.Tile = "Buff";
                break;
            case Card_Ctrl.Iron_Axe:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[5];
                card_Mess.Cards_Name = "大砍斧";
                card_Mess.Card_mess = "这把武器的攻击力是3";
                card_Mess.Card_Boom = "它好重的";
                card_Mess.Tile = "Buff";
                break;
            case Card_Ctrl.Protect:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[6];
                card_Mess.Cards_Name = "木盾";
                card_Mess.Card_mess = "他能弹反任何攻击，但耐久度似乎只有三点";
                card_Mess.Card_Boom = "当初打古达我就是用的他";
                card_Mess.Tile = "Buff";
                break;
            case Card_Ctrl.Speedup:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[7];
                card_Mess.Cards_Name = "更好的鞋子";
                card_Mess.Card_mess = "提升移动速度";
                card_Mess.Card_Boom = "飞";
                card_Mess.Tile = "Buff";
                break;
            //紫阶
            case Card_Ctrl.Flame:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[8];
                card_Mess.Cards_Name = "火焰灾厄";
                card_Mess.Card_mess = "造成范围伤害";
                card_Mess.Card_Boom = "";
                card_Mess.Tile = "Attack";
                break;
            case Card_Ctrl.TimeLow:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[9];
                card_Mess.Cards_Name = "时间沙漏";
                card_Mess.Card_mess = "让本层敌人移动速度变得很慢";
                card_Mess.Card_Boom = "他似乎拥有神奇的力量";
                card_Mess.Tile = "Tool";
                break;
            
            case Card_Ctrl.Giant_tanks:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[10];
                card_Mess.Cards_Name = "巨人坦克";
                card_Mess.Card_mess = "你似乎变成了一个巨人，所有伤害免疫，敌人碰到你机会受伤，持续时间60秒";
                card_Mess.Card_Boom = "感觉就在GTA一样";
                card_Mess.Tile = "Tool";
                break;
            case Card_Ctrl.Supplement:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[11];
                card_Mess.Cards_Name = "弹药补给";
                card_Mess.Card_mess = "补全你的手牌";
                card_Mess.Card_Boom = "";
                card_Mess.Tile = "Tool";
                break;
            case Card_Ctrl.Nojurct:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[12];
                card_Mess.Cards_Name = "国王的药物";
                card_Mess.Card_mess = "让你产生无敌时间 80秒";
                card_Mess.Card_Boom = "";
                card_Mess.Tile = "Buff";
                break;
            
            //金阶
            case Card_Ctrl.Die_all:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[13];
                card_Mess.Cards_Name = "灭世之剑";
                card_Mess.Card_mess = " 消灭本层的所有怪物 ";
                card_Mess.Card_Boom = "";
                card_Mess.Tile = "Buff";
                break;
            case Card_Ctrl.Go_next:
                card_Mess = new Card_Mess();
                card_Mess.image = Images[14];
                card_Mess.Cards_Name = "梯子";
                card_Mess.Card_mess = " 直接通往下一层 ";
                card_Mess.Card_Boom = "";
                card_Mess.Tile = "Tool";
                break;
                
        }
        return card_Mess;
    }
    /// <summary>
    /// Plain data holder filled by Get_Card_enum; Game_Icon is not set there.
    /// </summary>
    public class Card_Mess
    {
        
        public Sprite image { get; set; }
        
        public String Cards_Name { get; set; }
        
        public String Card_mess { get; set; }
       
        public String Card_Boom { get; set; }
        
        public String Tile { get; set; }


        public GameObject Game_Icon { get; set; }
       
    }

    /// <summary>
    /// Returns 0, 1 or 2 for a card type, based on the type's position in Card_type_list. The three
    /// switches run in order and later ones overwrite earlier ones. Index 3 is set to 0 and then to
    /// 1, so it returns 1; 17 ends as 2; any index not listed stays 0.
    /// </summary>
    public int Get_Card_Quality(Card_Ctrl card)
    {
        int qu = 0;
        int index = Get_card_index(card);

        switch (index)
        {
            case 1:
            case 3:
            case 8:
            case 12:
            case 16:
            case 17:
            case 18:
                qu = 0;
                break;
            
        }
        
        // Overwrites the value from the first switch; an index listed in both, such as 3 or 18,
        // ends as 1.
        switch (index)
        {
           
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 9:
            case 13:
            case 15:
            case 18:
                qu = 1;
                break;
            
        }
        switch (index)
        {
            case 10:
            case 11:
            case 14:
            case 17:
                qu = 2;
                break;
            
        }
        return qu;
    }
    
    
    /// <summary>
    /// Same tiers as the Card_Ctrl overload, but looks up the card by its name string. Here index
    /// 19 is also mapped to 2, while the other overload returns 0 for it.
    /// </summary>
    public int Get_Card_Quality(String card)
    {
        int qu = 0;
        int index = Get_card_index(card);

        switch (index)
        {
            case 1:
            case 3:
            case 8:
            case 12:
            case 16:
                qu = 0;
                break;
            
        }
        
        switch (index)
        {
           
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 9:
            case 13:
            case 15:
            case 18:
                qu = 1;
                break;
            
        }
        switch (index)
        {
            case 10:
            case 11:
            case 14:
            case 17:
            case 19:
                qu = 2;
                break;
            
        }
        return qu;
    }

    /// <summary>
    /// Scans Card_type_list for the type's name. On a match the later position wins. If no name
    /// matches it returns 0, the same value as a match at position 0. It depends on Start having
    /// filled the list.
    /// </summary>
    public int Get_card_index(Card_Ctrl card)
    {

        int index = 0;

       
        string type = card.ToString();
       
        for (int i = 0; i < Card_type_list.Count; i++)
        {
            if (Card_type_list[i].Equals(type))
            {
                index = i;
            }
        }

        return index;
    }
    
    /// <summary>
    /// Same scan as the Card_Ctrl overload, but compares the given string directly, so the match is
    /// exact and case-sensitive.
    /// </summary>
    public int Get_card_index(String card)
    {

        int index = 0;

       
       
        for (int i = 0; i < Card_type_list.Count; i++)
        {
            if (Card_type_list[i].Equals(card))
            {
                index = i;
            }
        }

        return index;
    }
    /// <summary>
    /// Appends 16 entries to Card_All_Index, pairing Noon with 0 and each later card type with the
    /// next number up to 15. It reuses the card_Index field for each entry, so it must run after
    /// Start has created the list.
    /// </summary>
    public void Init_Card()
    {
        card_Index = new Card_index();
        card_Index.card = Card_Ctrl.Noon;
        card_Index.index = 0;
        Card_All_Index.Add(card_Index);
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Att_Card;
        card_Index.index = 1;
        Card_All_Index.Add(card_Index);
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Att_Super;
        card_Index.index = 2;
        Card_All_Index.Add(card_Index);
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Add_Heath_Card;
        card_Index.index = 3;
        Card_All_Index.Add(card_Index);
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Add_Heath_Super;
        card_Index.index = 4;
        Card_All_Index.Add(card_Index);
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Gold_Sword;
        card_Index.index = 5;
        Card_All_Index.Add(card_Index);
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Iron_Axe;
        card_Index.index = 6;
        Card_All_Index.Add(card_Index);
        
        
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Protect;
        card_Index.index = 7;
        Card_All_Index.Add(card_Index);
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Speedup;
        card_Index.index = 8;
        Card_All_Index.Add(card_Index);
        
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Flame;
        card_Index.index = 9;
        Card_All_Index.Add(card_Index);
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.TimeLow;
        card_Index.index = 10;
        Card_All_Index.Add(card_Index);
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Giant_tanks;
        card_Index.index = 11;
        Card_All_Index.Add(card_Index);
        
        
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Supplement;
        card_Index.index = 12;
        Card_All_Index.Add(card_Index);
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Nojurct;
        card_Index.index = 13;
        Card_All_Index.Add(card_Index);
        
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Die_all;
        card_Index.index = 14;
        Card_All_Index.Add(card_Index);
        
        card_Index = new Card_index();
        card_Index.card =Card_Ctrl.Go_next;
        card_Index.index = 15;
        Card_All_Index.Add(card_Index);
        
    }
    public void Card_Roll_In()
    {
        
    }
}
