using UnityEngine;

public class Time_Des : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Removes this object one second after it appears.
        Invoke("Wait_Des", 1);
    }

    public void Wait_Des()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
