using UnityEngine;

/// <summary>
/// Initialises the AnyThink SDK with the app credentials when this object starts.
/// </summary>
public class AD : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AnyThinkAds.Api.ATSDKAPI.initSDK("YOUR_APP_ID", "YOUR_APP_KEY");

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
