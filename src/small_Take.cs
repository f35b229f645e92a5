/*
 * Speech bubble. Take_Smting widens the bubble and then types each message in turn, holds it, and
 * clears it before closing. Update counter-flips the text whenever the object is mirrored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class small_Take : MonoBehaviour
{
    public GameObject Take;
    public Text text;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only a world X scale of exactly -1 counts as mirrored. The text's X scale is then made
        // negative, which cancels the parent flip.
        if (this.transform.lossyScale.x == -1) {
            text.transform.DOScaleX(Mathf.Abs(text.transform.localScale.x)*-1, 0);
        }
        else {
            text.transform.DOScaleX(Mathf.Abs(text.transform.localScale.x), 0);
        }
    }
    public void Take_Smting(params string[] take_mess)
    {
        Take.gameObject.GetComponent<RectTransform>().DOScaleX(0.0189f, 0.2f).OnComplete(() =>
       {
           StartCoroutine(Wait_Take(take_mess));
       });
    }
    /// <summary>
    /// Each message takes 2 s. Example: three messages show for about 6 s, plus 0.2 s each to open
    /// and close.
    /// </summary>
    IEnumerator Wait_Take(string[] take)
    {
        foreach (string _take in take)
        {
            text.DOText(_take, 0.5f);
            yield return new WaitForSeconds(2f);
            text.DOText("", 0);
        }
        Take.gameObject.GetComponent<RectTransform>().DOScaleX(0, 0.2f);
    }
}
