using UnityEngine;
using UnityEngine.UI;

public class Gold_View : MonoBehaviour
{
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rewrites the label every frame from Scane_Mess.Instate.Gold.
        text.text = ""+Scane_Mess.Instate.Gold;
    }
}
