using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Tutorial target; Do_Die hands control back to the guide when it is defeated.
/// </summary>
public class Teach : MonoBehaviour
{
    public int Type;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Do_Die()
    {
        Teaching_Take.Instace.Dotake2();
    }
}
