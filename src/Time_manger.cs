/*
 * Controls two Chronos global clocks, one for the scene and one for the player, by setting their
 * localTimeScale. Time_Low slows both to 0.025, Time_End freezes them at 0 or resets them to 1,
 * and Time_Normal restores them. Time_Low(true) changes no clock but sets ShaLou, so every later
 * Time_Normal puts the scene clock at 0.5 instead of 1. The player clock always returns to 1.
 * Nothing here clears ShaLou.
 */
using UnityEngine;
using Chronos;

public class Time_manger : MonoBehaviour
{
    public GlobalClock ScanceTime;
    public GlobalClock PlayerTime;

    public static Time_manger time_Manger;

    private void Start()
    {

    }

    private void Awake()
    {
        time_Manger = this;
    }

    public bool ShaLou;
    public float Nor_mal_time;
    /// <summary>
    /// 
    /// 时间变慢
    /// </summary>
    public void Time_Low(bool timeall = false)
    {
        if (!timeall)
        {
            ScanceTime.localTimeScale = 0.025f;
            PlayerTime.localTimeScale = 0.025f;
        }
        else
        {
            ShaLou = true;
            Nor_mal_time = 0.5f;
        }
    }

    public void Time_End(bool isdo)
    {
        if (isdo)
        {
            ScanceTime.localTimeScale = 0f;
            PlayerTime.localTimeScale = 0f;
        }
        else
        {
            ScanceTime.localTimeScale = 1f;
            PlayerTime.localTimeScale = 1f;
        }
    }

    /// <summary>
    /// 恢复正常
    /// </summary>
    public void Time_Normal()
    {
        if (!ShaLou)
        {
            ScanceTime.localTimeScale = 1f;
        }
        else
        {
            ScanceTime.localTimeScale = Nor_mal_time;
        }
        PlayerTime.localTimeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
