using UnityEngine;
using DG.Tweening;

public class SLM_Z : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
        // Fades the sprite up to full opacity over one second when the object starts.
        transform.GetComponent<SpriteRenderer>().DOFade(1, 1);
       

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
