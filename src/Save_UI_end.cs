using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Save_UI_End : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Hides this panel; the name suggests it is meant to be called from a UI event.
    /// </summary>
    public void Save_UI()
    {
        gameObject.SetActive(false);
    }
}
