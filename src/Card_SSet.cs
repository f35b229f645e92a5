/*
 * Fills one card slot: Set_Card_mess fades in this object's Image and both texts, sets the sprite
 * and writes the same message into both texts.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class Card_SSet : MonoBehaviour
{
    public Text text;
    public Text text2;
    private void Start()
    {
        
    }
    private void Update()
    {
        
    }
    public void Set_Card_mess(Sprite image,string mess)
    {
        GetComponent<Image>().DOFade(1,0.7f);
        text.DOFade(1,0.5f);
        text2.DOFade(1,0.5f);
        GetComponent<Image>().sprite = image;
        text2.text = mess;
        text.text = mess;
    }
}
