/*
 * Runs the boss intro and the boss's recurring shadow phase. Start_do_Fall shows a banner and
 * fades its texts and images in over about 1 s, then out over about 4 s. After that it scales the
 * boss health bar and activates the boss with Atting false, so the boss starts acting. While
 * Now_fall is set, Update counts time and every 20 s may start a shadow phase. In that phase the
 * boss fades out and is disabled, five yueying prefabs spawn in sequence, and then the boss
 * returns. Fallknight clears Now_fall when it dies, which stops these rolls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Fall_manger : MonoBehaviour
{
    public GameObject yueying;

    public GameObject Yueying_Boold;

    public GameObject DuoluoBenshen;

    public GameObject BoosMubu;
    public GameObject Text_mubu;
    public GameObject Text_2;

    public GameObject Image_S;
    public GameObject Image_S2;


    public float time;
    public bool Now_fall = false;

    void Start()
    {

    }

    void Update()
    {
        if (!Now_fall)
            return;
        time += Time.deltaTime;
        if (time>= 20)
        {
            time = 0;
            // Random.Range(0,10) gives 0 to 9 and values 0 to 5 pass, so a shadow phase starts 6
            // times in 10 at each 20 s mark.
            if (Random.Range(0, 10) <= 5)
                Start_Do_Shaod();
        }
    }

    public void Start_do_Fall()
    {
        Now_fall = true;
        BoosMubu.SetActive(true);

       Text_2.GetComponent<Text>().DOFade(1f, 0.8f);
         Text_mubu.GetComponent<Text>().DOFade(1f, 0.8f);
       
        Image_S.GetComponent<Image>().DOFade(1f, 1f);
        // The fade-out chain waits for Image_S2 to finish fading in, and the boss appears only
        // after the fade-out completes.
        Image_S2.GetComponent<Image>().DOFade(1f, 1f).OnComplete(() => {

            Text_2.GetComponent<Text>().DOFade(0f, 3.8f);
            Text_mubu.GetComponent<Text>().DOFade(0f, 3.8f);
            Image_S.GetComponent<Image>().DOFade(0f, 4f);
            Image_S2.GetComponent<Image>().DOFade(0f, 4f).OnComplete(() => {
                Yueying_Boold.GetComponent<RectTransform>().DOScaleX(0.36f, 0.8f);
                BoosMubu.SetActive(false);
                DuoluoBenshen.SetActive(true);
                DuoluoBenshen.GetComponent<Fallknight>().Atting = false;
            });
        });
    }
    public void Start_Do_Shaod()
    {
        // Atting true freezes the boss's Update while it fades out and is away.
        DuoluoBenshen.GetComponent<Fallknight>().Atting = true;
        DuoluoBenshen.GetComponent<SpriteRenderer>().DOFade(0f, 1f).
            OnComplete(() => {
                DuoluoBenshen.SetActive(false);
                StartCoroutine(DODOOD());
            });
    }

    /// <summary>
    /// Spawns happen at 0, 1.7, 3.2, 4.7 and 6.2 s. The boss reappears at 9.2 s and can act again
    /// only after its 1 s fade-in completes.
    /// </summary>
    IEnumerator DODOOD()
    {

        Instantiate(yueying);
        yield return new WaitForSeconds(1.7f);
        Instantiate(yueying);
        yield return new WaitForSeconds(1.5f);
        Instantiate(yueying);
        yield return new WaitForSeconds(1.5f);
        Instantiate(yueying);
        yield return new WaitForSeconds(1.5f);
        Instantiate(yueying);
        yield return new WaitForSeconds(3f);
        DuoluoBenshen.SetActive(true);
        DuoluoBenshen.GetComponent<SpriteRenderer>().DOFade(1f, 1f).
            OnComplete(() => {
                DuoluoBenshen.GetComponent<Fallknight>().Atting = false;
            });

    }
   
}
