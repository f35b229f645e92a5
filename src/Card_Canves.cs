/*
 * Fades a panel and its linked groups in or out. The close button hides everything over half a
 * second. Only direct children that have an Image are faded.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Card_Canves : MonoBehaviour
{
    public Button off_button;
    public GameObject benti;
    public GameObject[] games;

    // Use this for initialization
    void Start()
    {
        off_button.onClick.AddListener(() =>
        {
            Hidel_ALL(true, 0.5f);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// When hid is false, benti is activated first so that its children become visible while they
    /// fade in.
    /// </summary>
    public void Hidel_ALL(bool hid, float time)
    {
        if (!hid)
        {
            benti.SetActive(true);
        }
        foreach (Transform a in benti.transform)
        {
            if (hid)
            {
                if (a.gameObject.GetComponent<Image>() != null)
                {
                    // Each benti child's fade-out callback deactivates this object, not benti.
                    a.gameObject.GetComponent<Image>().DOFade(0, time).OnComplete(() =>
                    {
                        gameObject.SetActive(false);
                    });
                }
            }
            else
            {
                if (a.gameObject.GetComponent<Image>() != null)
                {
                    a.gameObject.GetComponent<Image>().DOFade(1, time);
                }
            }
        }
        // The children in games only fade; they are never activated or deactivated here.
        foreach (GameObject b in games)
        {
            foreach (Transform a in b.transform)
            {
                if (hid)
                {
                    if (a.gameObject.GetComponent<Image>() != null)
                    {
                        a.gameObject.GetComponent<Image>().DOFade(0, time);
                    }
                }
                else
                {
                    if (a.gameObject.GetComponent<Image>() != null)
                    {
                        a.gameObject.GetComponent<Image>().DOFade(1, time);
                    }
                }
            }
        }
    }
}
