using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using AnyThinkAds.Api;


public class Ads : MonoBehaviour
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
    /// Calls ShowRedPacket on the current Android activity through JNI; this only works in an
    /// Android build where the activity defines that method.
    /// </summary>
    public void Ads_Show()
    {
        
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("ShowRedPacket");
      
    }
    public void Test_Go()
    {
    }
 

}
