/*
 * While a Player-tagged collider is inside this trigger, sprite x fades to 70% opacity, and it
 * fades back to fully transparent when the collider leaves, each over 0.3 s.
 */
using DG.Tweening;
using UnityEngine;

public class Ctrl_Image : MonoBehaviour
{
    public SpriteRenderer x;
    void Start()
    {
        
    }
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            x.DOFade(0.7f, 0.3f);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            x.DOFade(0f, 0.3f);
        }
    }
}
