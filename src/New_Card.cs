/*
 * Animates a newly granted card element as soon as it starts. It grows and rises while fading in,
 * pauses, then flies to a fixed local position while rotating and enlarging. Each later stage
 * starts from the completion callback of the previous tween, so the timing runs 0.3 s, then 0.3 s,
 * then 0.8 s.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class New_Card : MonoBehaviour
{
    public GameObject game;
    public Transform transform_pos;
    // Start is called before the first frame update
    void Start()
    {
        New_Do();
    }

    public void New_Do()
    {
        gameObject.GetComponent<RectTransform>().DOScale(new Vector3(1, 1.4f, 0), 0.5f);
        gameObject.GetComponent<RectTransform>().DOLocalMoveY(gameObject.GetComponent<RectTransform>().localPosition.y + 100, 0.5f);
        gameObject.GetComponent<Image>().DOFade(0.9f, 0.3f).OnComplete(
            () => {
                // Moving to its own current position makes this tween a 0.3 s wait before the
                // final stage.
                gameObject.GetComponent<RectTransform>().DOMove(gameObject.GetComponent<RectTransform>().transform.position, 0.3f).OnComplete(
                    () => {
                        gameObject.GetComponent<RectTransform>().DOScale(new Vector3(1, 1.4f, 0), 0.5f);
                        gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(965, -80, 0), 0.8f);
                        gameObject.GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, 0, 58), 0.8f, RotateMode.Fast);
                        // This tween runs alongside the scale started just above and gives the
                        // final enlarged size.
                        gameObject.GetComponent<RectTransform>().DOScale(new Vector3(2.3f, 3.1f, 58), 0.8f);
                        gameObject.GetComponent<Image>().DOFade(1, 0.2f);
                    }
                );
            }
            );
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
