using UnityEngine;

public class Set_Anim_False : MonoBehaviour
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
    /// Deactivates this object; the name suggests it is called at the end of an animation.
    /// </summary>
    public void Set_False()
    {
        gameObject.SetActive(false);
    }
}
