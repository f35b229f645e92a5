/*
 * Wanders between the child points of all_pos. For the first 4 s it only turns to face the current
 * point. After that it moves toward a randomly chosen point, and on coming within 1 unit it waits
 * a random 0 to 9 whole seconds before choosing again. Player trigger contact fades the sprite to
 * 0.8 and sets Is_Can_Take, and leaving hides the sprite again. The static Takeing flag freezes
 * every instance at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Chronos;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Figure : MonoBehaviour
{
    public bool doThis;

    public bool CanMove = true;

    public GameObject Player;
    public Animator animator;

    public GameObject all_pos;

    public Transform[] trs;

    public int Move_type;

    public float speed=2f;

    /// <summary>
    /// This flag is static, so one value is shared by all Figure instances.
    /// </summary>
    public static bool Takeing;
    public bool is_true;

    public bool Now_move;

    public float time;

    public bool Is_Can_Take;

    public bool wait_bool;

    public SpriteRenderer sprite;
     void Start()
    {
        Player = FindObjectOfType<Player>().gameObject;
        animator = GetComponent<Animator>();
        trs = new Transform[all_pos.transform.childCount];
        for(int i=0;i<trs.Length;i++)
        {
            trs[i] = all_pos.transform.GetChild(i).transform;
        }
    }

    void Update()
    {
        if (Takeing)
            return;
        if (!CanMove)
            return;

        if (trs[Move_type].transform.position.x -
            gameObject.transform.position.x < 0)
        {
            gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
        // Arrival is checked only once moving has begun. wait_bool stops Wait from being restarted
        // every frame while the figure stays within range.
        if (Now_move)
            if ((Vector3.Distance(trs[Move_type].position, gameObject.transform.position) <= 1)&&!wait_bool)
            {
                CanMove = false;
                StartCoroutine(Wait());
                wait_bool = true;
                CanMove = false;
            }
        // time is never reset, so after the first 4 s the move branch runs on every frame that
        // passes the CanMove gate.
        time += Time.deltaTime;
        if(time>=4)
        {
            Now_move = true;
            // is_true false means a new target is needed; Wait clears it after the pause.
            if (!is_true)
            {
                Move_type = Random.Range(0, trs.Length);
                is_true = true;
                wait_bool = false;
            }
            gameObject.transform.position =Vector3.MoveTowards(gameObject.transform.position,
                trs[Move_type].position, Time.deltaTime*speed);
        }
    }


    IEnumerator Wait()
    {
        // The int overload returns 0 to 9. A 0 s wait resumes on the next frame.
        int i = Random.Range(0, 10);
        yield return new WaitForSeconds(i);
        is_true = false;
        CanMove = true;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player"))
        {
            sprite.DOFade(0.8f, 0.4f);
            Is_Can_Take = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            sprite.DOFade(0f, 0.2f);
            Is_Can_Take = false;
        }
    }
}
