/*
 * Offers a daily gold reward for watching a rewarded video ad. Updata_Time picks the payout from
 * the saved ad day. The Yes button registers this object as the ad listener and shows the ad.
 * onReward credits NowGold, saves gold and the day, then recomputes the payout. Every ad callback
 * also asks the SDK to load the next video into the same placement.
 */
using AnyThinkAds.Api;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AD_Get_Gold : MonoBehaviour, ATRewardedVideoListener
{
    public Button Yes_Button;
    public Button No_Button;
    /// <summary>
    /// Current payout. Updata_Time replaces the inspector value in Start, so once Start has run it
    /// holds 100 or 30.
    /// </summary>
    public int NowGold=10;
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        Updata_Time();
        Yes_Button.onClick.AddListener (()=> 
        {
            // The listener is set on every click, so callbacks come to this panel until another
            // object sets its own listener on the same singleton.
            ATRewardedVideo.Instance.setListener(this);
            ATRewardedVideo.Instance.showAd("YOUR_REWARDED_PLACEMENT_ID");
        });
        No_Button.onClick.AddListener (() => 
        {
            // This only shrinks the panel to zero scale over 0.3 s; the object stays active.
            gameObject.transform.DOScale(new Vector3(0,0,0),0.3f);
        });
    }
    public void Updata_Time()
    {
        // Only the day-of-year number is compared. With a saved "45", day 45 pays 30 and day 46
        // pays 100; the year is not part of the value.
        if (Save.Instance.load_Data_ADTime() != DateTime.Now.DayOfYear.ToString())
        {
            NowGold = 100;
            text.text = "本次可得   100金币     每日刷新";
        }
        else
        {
            text.text = "本次可得   30金币     每日刷新";
            NowGold = 30;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    //以下是广告回调接口
    public void onReward(string placementId, ATCallbackInfo callbackInfo)
    {
        // Requests the next video with an empty config right away, so a fresh ad can be ready for
        // the next click.
        Dictionary<string, string> loadConfig = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", loadConfig);
        
        // Adds to the in-memory total first and then persists that total; the day is saved after,
        // so the first reward of a day still pays the full amount.
        Scane_Mess.Instate.Gold += NowGold;
        Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
        Save.Instance.Save_Data_AdDay();
        Updata_Time();


    }

    /// <summary>
    /// Each remaining callback does the same reload with an empty config; none of them grants gold.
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

    public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> loadConfig = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", loadConfig);
    }

    public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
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

    public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> loadConfig = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARDED_PLACEMENT_ID", loadConfig);
    }


    
}
