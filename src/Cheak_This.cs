/*
 * Switches between three card pages, Nor_mal, Rate and Epic. Each page button hides Start_panelk
 * and every other page and shows only its own. The close button shrinks the whole panel to zero
 * scale over 0.3 s instead of deactivating it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Cheak_This : MonoBehaviour
{
    public Button Close_Button;
    public Button Nor_mal_button;
    public Button Rare_button;
    public Button Epic_button;
    public GameObject Nor_mal_Panel;
    public GameObject Rate_Panel;
    public GameObject Epic_Panel;
    public GameObject Start_panelk;
    private void Start()
    {
        Close_Button.onClick.AddListener(()=> { this.gameObject.transform.DOScale(new Vector3(0, 0, 0),0.3f); });
        Nor_mal_button.onClick.AddListener(()=> {
            // No handler here turns Start_panelk back on, so it stays hidden after the first page
            // is chosen.
            Start_panelk.SetActive(false);
            Nor_mal_Panel.SetActive(true);
            Rate_Panel.SetActive(false);
            Epic_Panel.SetActive(false);
        });
        Rare_button.onClick.AddListener(()=> {
            Start_panelk.SetActive(false);
            Nor_mal_Panel.SetActive(false);
            Rate_Panel.SetActive(true);
            Epic_Panel.SetActive(false);
        });
        Epic_button.onClick.AddListener(() => {
            Start_panelk.SetActive(false);
            Nor_mal_Panel.SetActive(false);
            Rate_Panel.SetActive(false);
            Epic_Panel.SetActive(true);
        });
    }
    private void Update()
    {
        
    }
}
