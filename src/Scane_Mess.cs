/*
 * Holds per-session player state through the static Instate: best score, gold, name, three chosen
 * card slots and the full card list. Awake registers Instate and starts the AnyThink ad SDK with
 * this object as its listener. Start then fills the slots and the list from Save.Instance, so a
 * Save component must already have run its Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using AnyThinkAds.Api;

public class Scane_Mess : MonoBehaviour, ATSDKInitListener
{
    public int MaxScore { get; set; }

    public int Gold { get; set; }


    public string Name;

    public Card_Ctrl card1;
    public Card_Ctrl card2;
    public Card_Ctrl card3;


    public List<Cards_Type> card_type_list;



    public static Scane_Mess Instate;

    public Init_Card_Save init_cards_save;
    // Start is called before the first frame update
    void Start()
    {

        // Copies the saved slots into card1–card3; later changes through Set_Card_Type touch only
        // these fields, not init_cards_save.
        init_cards_save = Save.Instance.load_Data_init();

        
        card1 = init_cards_save.card1;
        card2 = init_cards_save.card2;
        card3 = init_cards_save.card3;

        card_type_list = Save.Instance.load();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void Awake()
    {
        Instate = this;
    
       
        ATSDKAPI.initSDK("YOUR_ANYTHINK_APP_ID", "YOUR_ANYTHINK_APP_KEY", this);
        

    }


    /// <summary>
    /// Index 1 to 3 selects card1 to card3; any other index changes nothing.
    /// </summary>
    public void Set_Card_Type(int index,Card_Ctrl type)
    {
        switch (index)
        {
            case 1:
                card1 = type;
                break;
            case 2:
                card2 = type;
                break;
            case 3:
                card3 = type;
                break;


        }

    }

    public void initSuccess()
    {
       
        Dictionary<string, string> extra = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", extra);
    }
    /// <summary>
    /// Failure is handled like success: a rewarded video load is requested either way.
    /// </summary>
    public void initFail(string message)
    {
        Dictionary<string, string> extra = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", extra);
    }
}
