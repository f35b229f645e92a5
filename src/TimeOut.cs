/*
 * Adds frame time to a total stored in PlayerPrefs and splits it into hours and minutes. For
 * example, 5430 s gives hour 1, minute 30 and time 1.5. The total is saved on every frame whose
 * whole second is divisible by 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeOut : MonoBehaviour
{
    public float hour;
    public float minute;

    float second;

    int millisecond;

    public float timeSpend;

    public float time;

    void Start()
    {
        timeSpend = PlayerPrefs.GetFloat("DeletTime");
    }

    // Update is called once per frame
    void Update()
    {
        timeSpend += Time.deltaTime;

        hour = (int)timeSpend / 3600;
        
        minute = (int)((int)timeSpend - hour * 3600) / 60;

        time = hour + minute/60;

        if ((int)timeSpend % 3 == 0)
        {
            PlayerPrefs.SetFloat("DeletTime", timeSpend);
        }
    }
}
