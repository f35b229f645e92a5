/*
 * Provides one scene-wide sound player through the static music field set in Awake. Player_Music
 * plays clips from audios by index through Audio, and Mute_model blocks those clips while turning
 * the separate audioSource off.
 */
using System;
using UnityEngine;

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = true)]
	public class GlobalClockAttribute : PropertyAttribute
	{
	}

public class Music_Ctrl : MonoBehaviour
{
    public static Music_Ctrl music;
    public AudioClip[] audios;
    public AudioSource audioSource;
    public AudioSource Audio;
    public bool Mute;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void Awake()
    {
        music = this;
     
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    //0是拉姆，1是击杀，2是界面消失，3是发现敌人，4游戏结束
    public void Player_Music(int dex)
    {
        if (Mute)
            return;
        // The index must be inside audios. All clips share the one Audio source, so a new clip
        // cuts off the one already playing.
        Audio.clip=audios[dex];
        Audio.Play();
    }

    public void Mute_model(bool b)
    {
        if (b)
        {
            Mute = true;
            audioSource.enabled = false;
        }
        else
        {
            Mute = false;
            audioSource.enabled = true;
        }
    }
}
