/*
 * Plays an intro only while Game_Manger.First_do is set: it sweeps a shader offset on the logo
 * text, then fades the background and texts, hides this panel and shows the main view. Clearing
 * the flag at the end makes later Start calls skip straight to the view.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Logo : MonoBehaviour
{
    private void Start()
    {
        if (Game_Manger.First_do)
        {
            loagoImage.material.DOFloat(0, "_OffsetUvY", 0);
            // Invoke finds the method by its name, so renaming Logo_Do stops the intro from
            // running.
            Invoke("Logo_Do", 1f);
        }
        else
        {
            gameObject.SetActive(false);
            View_manger.Instace.Set_View_True();
        }
    }

    public Text loagoImage;
    public Image BackGround;
    public Color color;
    public Text ALone;
    public Text Core;
    public Camera camera;
    public Material material;
    public void Logo_Do()
    {
        loagoImage.material.DOFloat(1, "_OffsetUvY", 1f).OnComplete(
               () => {
                   // Tweening to the value it already holds acts as a 0.5 s pause before the
                   // fades.
                   loagoImage.material.DOFloat(1, "_OffsetUvY", 0.5f).OnComplete(
               () => {
                   BackGround.DOFade(0, 0.7f);
                   ALone.DOFade(0, 0.8f);
                   loagoImage.DOFade(0, 0.8f);
                   Core.DOFade(0, 0.8f).OnComplete(
                       () =>
                       {
                           gameObject.SetActive(false);
                           View_manger.Instace.Set_View_True();
                           Game_Manger.First_do = false;
                       }
                       );
               });
               });

    }
    // Update is called once per frame
    void Update()
    {
    }
}
