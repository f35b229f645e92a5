using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Tasl : MonoBehaviour
{
    // Start is called before the first frame update
    public Button YesButton;
    public Button NoButton;
    void Start()
    {
        // The page switch runs only after the shrink tween ends and the object is destroyed.
        YesButton.onClick.AddListener(() =>
        {
            YesButton.interactable = false;
            gameObject.transform.DOScale(0, 0.3f).OnComplete(() =>
            {
                Destroy(gameObject);
                Marked_UI.UI.Now_Page = Marked_UI.Page.Start_Start;


            });
            // Adds 5 coins through Save at tap time, before the close animation finishes.
            Save.Instance.Save_Data_Gold(int.Parse(Save.Instance.load_Data_Gold()) + 5);
        });
        NoButton.onClick.AddListener(() =>
        {
            gameObject.transform.DOScale(0, 0.3f).OnComplete(() => 
            {
                Destroy(gameObject);
                Marked_UI.UI.Now_Page = Marked_UI.Page.Start_Start;


            });
        });
    }


    // Update is called once per frame
    void Update()
    {

    }
}
