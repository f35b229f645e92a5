/*
 * Shows one card's picture, name, description and bottom text. Cards_Set grows the panel over 0.5
 * s and then sweeps the image shader's _ShineLocation to 1 over one second, while the three texts
 * type in. Card_Root shrinks the panel back to zero scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Card_Mess : MonoBehaviour
{
    public Sprite test_Sprite;
    public Image Cards_Image;
    public Text Card_Name;
    public Text Card_mess;
    public Text Bootm;
    private void Start()
    {

    }
    private void Update()
    {
        
    }
    public void Cards_Set(Sprite Cards_image,string Card_name,string Cards_mess,string fuyan)
    {
        Cards_Image.sprite = Cards_image;
        //动画
        this.gameObject.transform.DOScale(new Vector3(0.4291f, 0.4291f, 0),0.5f).OnComplete(()=> {
            // Copying the material lets the shine tween change only this image and not other
            // Images that share the original material.
            Cards_Image.material = new Material(Cards_Image.material);
            Cards_Image.material.DOFloat(1f,"_ShineLocation", 1f).OnComplete(()=> {
                // A zero duration snaps _ShineLocation back to 0 at once, so the next sweep starts
                // from the beginning.
                Cards_Image.material.DOFloat(0f, "_ShineLocation", 0f);
            });
        });
        Card_Name.DOText(Card_name, 0.5f);
        Card_mess.DOText(Cards_mess , 0.5f);
        Bootm.DOText(fuyan, 0.3f);
    }
    public void Card_Root()
    {
        this.gameObject.transform.DOScale(new Vector3(0f, 0f, 0), 0.5f).OnComplete(() => {
            return;
        });
    }
}
