/*
 * Wires the start panel's buttons. Close slides the panel to x = -1000 and restores the other UI.
 * Initial opens the Init_Cards view. Start Game fades in a cover image and then loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Start_Panel : MonoBehaviour
{
    
    public Button Close_button;

    public Button Initial;

    public Button Start_Game;

    public Init_Cards init_card;

    public GameObject Dont_Die;

    public GameObject Dont_Die_Music;

    public GameObject Guodu_Image;

    public Button Teaching;
    // Start is called before the first frame update
    void Start()
    {
        Close_button.onClick.AddListener(() => {

            transform.gameObject.GetComponent<RectTransform>().DOMoveX(-1000,0.3f);
            View_manger.Instace.Hidden_UI(true);
        });

        Initial.onClick.AddListener(() => {

            init_card.Open();

        });

        Start_Game.onClick.AddListener(() => {

            Guodu_Image.SetActive(true);

            // Keeps both objects alive through the LoadScene below; Unity applies
            // DontDestroyOnLoad only to root GameObjects.
            DontDestroyOnLoad(Dont_Die);

            DontDestroyOnLoad(Dont_Die_Music);

            Guodu_Image.GetComponent<Image>().DOFade(1, 0.3f).OnComplete(() => {

                // Loads build index 1 only after the 0.3 second fade finishes, so the screen is
                // already covered when the scene switches.
                SceneManager.LoadScene(1);
            });


           


        });


        Teaching.onClick.AddListener(() => {
        
        
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
