using UnityEngine;

/// <summary>
/// Last instance to run Awake becomes the static scance_Data; nothing clears it on destroy.
/// </summary>
public class Scance_Data : MonoBehaviour
{
    public static Scance_Data scance_Data;

    public int data;

    public bool isLoad_map;

    public bool music;

    private void Awake()
    {
        scance_Data = this;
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
