using UnityEngine;

public class Boom_Die : MonoBehaviour
{
    public ParticleSystem particleSystem;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Has no body, so calling it does nothing.
    /// </summary>
    public void Wait_Die()
    {
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
