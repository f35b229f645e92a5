using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Paizu_Ctrl : MonoBehaviour
{
    public Button close;
    public static int Type;
    // Start is called before the first frame update
    void Start()
    {
        close.onClick.AddListener(() => {
            Close();
        });
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void Open(int type=0)
    {
        // Type is static, so the last opened panel's type is shared by every instance.
        Type = type;
        // Open and Close slide in world Y: to 900 to show and to -300 to hide, 0.5 s each.
        gameObject.GetComponent<RectTransform>().DOMoveY(900, 0.5f);
    }
    public void Close()
    {
        gameObject.GetComponent<RectTransform>().DOMoveY(-300, 0.5f).OnComplete(()=> {
        });
    }
}
