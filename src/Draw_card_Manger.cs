/*
 * Runs the card-draw result screen. A pointer sweeps a bar with decaying speed and wraps once,
 * then tweens to a target and flips the card to reveal the gold, repeat reward and quality that
 * were set beforehand. It also shows a progress percentage and score, offers restart, exit and a
 * rewarded-ad revive, and handles the AnyThink SDK callbacks. Callers set Pro_num and DoPro to
 * start the sweep, and Update then drives Point_Go each frame. HuifuMubu returns the pointer, bar
 * and cards to their start state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using AnyThinkAds.Api;
using System.Collections.Generic;

public class Draw_card_Manger : MonoBehaviour, ATSDKInitListener, ATRewardedVideoListener
{
    public GameObject Pointer;
    /// <summary>
    /// Per-frame velocity of the pointer sweep. Point_Go subtracts reduce from it every frame, so
    /// with reduce 0.5 a speed of 500 reaches zero after 1000 frames, whatever the frame rate.
    /// </summary>
    public float Speed = 1;
    public float reduce = 0.5f;
    public GameObject progress;
    public Text Text_percentage;
    public Text Score;

    public Sprite jinbi;

    public Button Restart;
    public Button Ad_Contiune;
    public Button Exit;
    public Color Nor_color;
    public Color Rare_color;
    public Color Epic_color;
    public Text Card_quality;
    public string Qua = "普通";

    public Vector3 chushipos;
    public GameObject ADEnd;
    /// <summary>
    /// Revives left. onReward decrements it, and the continue button does nothing once it is zero
    /// or below.
    /// </summary>
    public int Ad_Num = 2;

    private void Awake()
    {
        // Passes this object as the init listener, so initSuccess or initFail then starts loading
        // the rewarded video.
        ATSDKAPI.initSDK("YOUR_APP_ID", "YOUR_APP_KEY", this);

    }
    void Start()
    {
        chushipos = Pointer.transform.localPosition;

        // DoPro is static, so it is cleared before the reload or the next scene's instance would
        // keep running the sweep. The Scane_Mess and Music_Ctrl objects are kept alive across the
        // load of scene index 1.
        Restart.onClick.AddListener(delegate
        {
            DoPro = false;
            GameObject sceneMessInstance = FindObjectOfType<Scane_Mess>().gameObject;
            GameObject musicCtrlInstance = FindObjectOfType<Music_Ctrl>().gameObject;

            HuifuMubu();
            DontDestroyOnLoad(sceneMessInstance);
            DontDestroyOnLoad(musicCtrlInstance);
            SceneManager.LoadScene(1); });
        Ad_Contiune.onClick.AddListener(delegate
        {
            if (Ad_Num > 0)
            {
                Time_manger.time_Manger.Time_End(false);
                // The listener is set before showing so that onReward below receives the reward.
                ATRewardedVideo.Instance.setListener(this);
                ATRewardedVideo.Instance.showAd("YOUR_PLACEMENT_ID");
            }
            });
        Exit.onClick.AddListener(delegate
        {
            HuifuMubu();
            SceneManager.LoadScene(0); });
    }
    /// <summary>
    /// Shows the ADEnd object once no revives remain.
    /// </summary>
    public void CheakAD()
    {
        if (Ad_Num <= 0)
        {
            ADEnd.SetActive(true);
        }
    }
    public int nnu = 0;

    void Update()
    {
        if (DoPro)
        {
            Point_Go(Pro_num);
        }
    }
    /// <summary>
    /// Both fields are static, so other classes set them without a reference. Pro_num is the local
    /// x the pointer finally tweens to, and DoPro gates Update's call to Point_Go.
    /// </summary>
    public static float Pro_num;
    public static bool DoPro = false;
    public Text gold_text;
    public bool Set_Num = false;
    public int set_N;
    public bool Set_Qua = false;
    /// <summary>
    /// The percentage types in over 0.5 s, and the bar's x scale grows by 0.0494 per percent over
    /// one second, so 50 gives 2.47 and 100 gives 4.94.
    /// </summary>
    public void SetProGess(int progess, int scor)
    {
        Text_percentage.DOText(progess + "%", 0.5f);
        Score.DOText(scor + "", 0);
        progress.GetComponent<RectTransform>().DOScaleX(0.0494f * progess, 1);
    }
    public void Set_add_text(int gold)
    {
        Set_Num = true;
        set_N = gold;
    }
    /// <summary>
    /// Types 0, 1 and 2 pick the label and colour for each tier. Any other value still sets Set_Qua
    /// but keeps the previous label and colours.
    /// </summary>
    public void Set_Quall(int type)
    {
        Set_Qua = true;
        switch (type)
        {
            case 0:
                Qua = "普通";
                Qua_image.color = Nor_color;
                card_color = Nor_color;
                break;
            case 1:
                Qua = "稀有";
                Qua_image.color = Rare_color;
                card_color = Rare_color;

                break;
            case 2:
                Qua = "史诗";
                Qua_image.color = Epic_color;
                card_color = Epic_color;

                break;
        }
    }
    /// <summary>
    /// Stops coroutines, zeroes the wrap counter nnu so the next sweep can start the reveal again,
    /// restores the pointer to chushipos, empties the bar and texts, and turns both card images
    /// back to zero rotation.
    /// </summary>
    public void HuifuMubu()
    {
        StopAllCoroutines();
        nnu = 0;
        Speed = 500;
        Pointer.transform.localPosition = chushipos;
        progress.GetComponent<RectTransform>().DOScaleX(0, 0);
        Text_percentage.text = "";
        Score.text = "";
        DoPro = false;

        Card.transform.DORotate(new Vector3(0, 0, 0), 0.25f);
        ZZ_Card.transform.DORotate(new Vector3(0, 0, 0), 0.5f);

    }


    /// <summary>
    /// While the pointer's local x is below 357, it moves right in world space by deltaTime times
    /// Speed, and it stops once Speed goes negative. At 357 or beyond, with non-negative speed, it
    /// wraps to local x -445. Only the first wrap (nnu 1) zeroes Speed and starts the reveal, and
    /// later wraps only reset x.
    /// </summary>
    public void Point_Go(float end_Pos_x)
    {
        if (Pointer.transform.localPosition.x < 357)
        {
            Speed -= reduce;
            if (Speed >= 0)
            {
                Pointer.transform.position += new Vector3(1, 0, 0) * Time.deltaTime * Speed;
            }
        }
        else
        {
            if (Speed >= 0)
            {
                nnu++;
                Pointer.transform.localPosition = new Vector3(-445f, Pointer.transform.localPosition.y, 0);
                if (nnu == 1)
                {
                    Speed = 0;

                    // The reveal moves the pointer to end_Pos_x over 2 s and enlarges it for 0.5
                    // s, then turns Card to -90 and ZZ_Card to -180 around y. The results appear
                    // only after ZZ_Card's turn completes.
                    Pointer.transform.DOLocalMoveX(end_Pos_x, 2).OnComplete(delegate
                    {
                        Pointer.GetComponent<RectTransform>()
                        .DOScale(new Vector3(0.377f, 0.7f, 0.83f), 0.5f).OnComplete(delegate
                        {
                            Card.transform.DORotate(new Vector3(0, -90, 0), 0.25f);
                            ZZ_Card.transform.DORotate(new Vector3(0, -180, 0), 0.5f).OnComplete(delegate
                            {
                                if (Set_Num)
                                {
                                    gold_text.DOText("+" + set_N, 0.3f);
                                }
                                if (isRe)
                                {
                                    Repeat_Panel.SetActive(true);
                                    Repeat_text.text = "+" + re_Gold + "";
                                }
                                if (Set_Qua)
                                {
                                    Qua_image.gameObject.SetActive(true);
                                    Card_quality.DOText(Qua, 0.3f);
                                    Image image = ZZ_Card.GetComponent<Image>();
                                    // The material is copied before tweening _outlinebasecolor so
                                    // the outline colour changes only on this Image.
                                    ZZ_Card.GetComponent<Image>().material = new Material(image.material);
                                    ZZ_Card.GetComponent<Image>().material.DOColor(card_color, "_outlinebasecolor", 0.6f);

                                }
                            });
                            Pointer.GetComponent<RectTransform>()
                             .DOScale(new Vector3(0.3f, 0.572f, 0.83f), 0.5f).OnComplete(delegate { });
                        });

                    });
                }
            }
        }


    }
    /// <summary>
    /// Slides the screen to world x -1500 over 0.3 s; onReward uses it to hide the panel.
    /// </summary>
    public void Close()
    {
        gameObject.transform.DOMoveX(-1500, 0.3f);
    }
    public bool isRe = false;
    public int re_Gold;
    public Image Qua_image;
    public void Set_re(int gold)
    {
        isRe = true;
        re_Gold = gold;
    }
    public GameObject Repeat_Panel;
    public Text Repeat_text;
    Color card_color;
    public void Clea_all()
    {
        Repeat_Panel.SetActive(false);
        Repeat_text.text = "";
        isRe = false;
        Set_Num = false;
        Qua_image.gameObject.SetActive(false);
        card_color = Nor_color;
    }

    public GameObject ZZ_Card;
    public Image Card;
    public void DoCard()
    {
        // Copying the material first keeps the _ShineLocation tween on this Image's own instance.
        Card.material = new Material(Card.material);
        Card.material.DOFloat(1, "_ShineLocation", 1);
    }

    /// <summary>
    /// Each SDK and ad callback below requests the next rewarded video for the same placement with
    /// empty extras. A load is therefore requested after init success or failure and after every ad
    /// event.
    /// </summary>
    public void initSuccess()
    {
        Dictionary<string, string> extra = new Dictionary<string, string>();


        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", extra);
    }

    public void initFail(string message)
    {
        Dictionary<string, string> extra = new Dictionary<string, string>();


        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", extra);
    }

    public void onRewardedVideoAdLoaded(string placementId)
    {
        Dictionary<string, string> extra = new Dictionary<string, string>();


        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", extra);
    }

    public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
    {
        Dictionary<string, string> extra = new Dictionary<string, string>();


        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", extra);
    }

    public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> extra = new Dictionary<string, string>();


        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", extra);
    }

    public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> extra = new Dictionary<string, string>();


        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", extra);
    }

    public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
    {
        // 广告播放失败
        Dictionary<string, string> extra = new Dictionary<string, string>();


        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", extra);
    }

    public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> extra = new Dictionary<string, string>();

        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", extra);
    }

    public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> extra = new Dictionary<string, string>();


        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", extra);
    }

    /// <summary>
    /// Grants the revive. It resets the screen, sets the player's health to 3 in both Player and
    /// the view, slides the screen away, hides the repeat panel and uses one revive, so an Ad_Num
    /// of 2 allows two revives.
    /// </summary>
    public void onReward(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> extra = new Dictionary<string, string>();


        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", extra);
        HuifuMubu();
        Player player = FindObjectOfType<Player>();
        player.Heath = 3;
        player.NojuryThree();
        player.CanInjurd = true;
        View_manger.Instace.Set_Heath(3);
        Close();
        Time_manger.time_Manger.Time_End(false);
        Repeat_Panel.SetActive(false);
        Ad_Num--;
    }
}
