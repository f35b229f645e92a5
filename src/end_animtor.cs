using UnityEngine;

/// <summary>
/// Meant to be called from an animation event to hide the object when a clip ends.
/// </summary>
public class end_animtor : MonoBehaviour
{
    public void Set_false()
    {
        this.gameObject.SetActive(false);    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
