using UnityEngine;

public class Amend_false : MonoBehaviour
{
    /// <summary>
    /// Deactivates rather than destroys, so the object can be shown again.
    /// </summary>
    public void End_false()
    {
        gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
