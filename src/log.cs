using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class log : MonoBehaviour
{
    public GameObject game;
    public GameObject Game;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void DoThis(  )
    {
        // Iterating a RectTransform walks its direct children, and each must carry a Text. Game is
        // activated once for every child whose fade ends.
        foreach (RectTransform a in game.GetComponent<RectTransform>()) {
            a.gameObject.GetComponent<Text>().DOFade(0, 1f).OnComplete(()=> {
                Game.SetActive(true);
            });
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
