/*
 * Drives a yes/no prompt. DoTake fades in the title and labels, types a question picked by type,
 * and replaces both buttons' listeners. Yes opens Paizu_Ctrl for a non-zero type on the object
 * named for the card deck, and otherwise starts a long story through Take.Instance. No fades
 * everything out, deactivates this object and shrinks its parent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Take_Story : MonoBehaviour
{
    public Text tile_Text;
    public Text Yes;
    public Text xian;
    public Text No;
    public Text xian2;
    public Button Yes_button;
    public Button No_button;
    public Paizu_Ctrl paiz_Ctrl;

    public GameObject kazu;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    /// <summary>
    /// Saved so the Yes handler reads the type from the latest DoTake call.
    /// </summary>
    public int qishitype;
    public void DoTake(int type)
    {
        // A zero duration restores full alpha at once, undoing an earlier No fade-out.
        tile_Text.DOFade(1, 0);
        if (type == 0)
        {
            tile_Text.DOText("愿意听我讲个故事吗?", 0.5f);
        }
        else
        {
            tile_Text.DOText("Hi,有什么需要我帮助的", 0.5f);
        }
        Take.Instance.Mess.text = "";
        Yes.DOFade(1, 1);
        No.DOFade(1, 1);
        xian.DOFade(1, 0.8f);
        xian2.DOFade(1, 0.8f);
        Yes_button.gameObject.SetActive(true);
        No_button.gameObject.SetActive(true);
        qishitype = type;
        // The last call's handlers replace the earlier ones.
        Yes_button.onClick.RemoveAllListeners();
        No_button.onClick.RemoveAllListeners();
        Yes_button.onClick.AddListener(() =>
        {
            if (gameObject.name.Contains("骑士卡组"))
            {
                // Type 0 on the card-deck object makes Yes do nothing.
                if (qishitype != 0)
                {
                    paiz_Ctrl.Open(0);
                }
            }
            else
            {
                Take.Instance.Take_Big_Take();
            }
        });

        No_button.onClick.AddListener(() =>
        {
            tile_Text.DOText("",0);
            Yes.DOFade(0, 0.5f);
            No.DOFade(0, 0.5f);
            xian.DOFade(0, 0.5f);
            // Deactivation waits for the 0.5 s fades to finish.
            xian2.DOFade(0, 0.5f).OnComplete(()=> { gameObject .SetActive(false);});
            Yes_button.gameObject.SetActive(false);
            No_button.gameObject.SetActive(false);
            View_manger.Instace.Hidden_UI(true);
            transform.parent.transform.DOScale(new Vector3(0,0,0),0.5f);
        });
    }
    private void Update()
    {
       
    }
}
