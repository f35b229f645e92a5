/*
 * Runs a knight NPC. Every 10 seconds of play there is an even chance that it hands one of six
 * fixed lines to smalltake.Take_Smting. Its 2D trigger fades the sprite in while the Player-tagged
 * object is inside and fades it out when that object leaves, setting Is_Can_Take to match. Start
 * caches the Player object, the Animator and, in order, the children of all_pos into trs. The Wait
 * coroutine resets the movement flags after a random pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Knight : MonoBehaviour
{
    public bool doThis;
    public GameObject Player;
    public float speed = 2;
    public Animator animator;
    public GameObject all_pos;
    public bool CanMove = true;
    public Transform[] trs;
    public int Move_type;

    public static bool Takeing;
    public small_Take smalltake;
    public bool is_true = false;
    public bool Now_move = false;
    public float time = 0;

    public bool time_ctrl_bool = true;
    public bool Is_Can_Take;
    public bool Now_Move;
    public bool wait_bool = false;
    public bool Move = false;

    public GameObject samell_Take;
    public float take_Time = 0;

    public SpriteRenderer sprite;
    // Start is called before the first frame update
    void Start()
    {
        Player = FindObjectOfType<Player>().gameObject;

        animator = GetComponent<Animator>();

        // The array is sized to the child count, so trs[i] is always child i; an all_pos with no
        // children gives an empty array.
        trs = new Transform[all_pos.transform.childCount];

        for (int i = 0; i < trs.Length; i++)
        {
            trs[i] = all_pos.transform.GetChild(i);
        }
    }

    // Update is called once per frame
    void Update()
    {

        take_Time += Time.deltaTime;

        // The timer restarts from zero rather than dropping by 10, so any overshoot is lost: 10.02
        // becomes 0, not 0.02.
        if (take_Time >= 10)
        {
            take_Time = 0;
            // The int overload of Range excludes its upper bound, so ii is 0 to 9 and only 0 to 4
            // pass, a 50% chance.
            int ii = UnityEngine.Random.Range(0, 10);

            if (ii < 5)
            {
                // i is 0 to 5, one value for each case below, so no roll falls through.
                int i = UnityEngine.Random.Range(0, 6);
                switch (i)
                {
                    case 0:
                        smalltake.Take_Smting("一个好的骑士", "要有一套强大的卡组");
                        break;
                    case 1:
                        smalltake.Take_Smting("冲冲冲", "为了更高的层次");
                        break;
                    case 2:
                        smalltake.Take_Smting("你真是一个优秀的骑士");
                        break;
                    case 3:
                        smalltake.Take_Smting("得分真高啊");
                        break;
                    case 4:
                        smalltake.Take_Smting("我的剑好久没有磨炼了");
                        break;
                    case 5:
                        smalltake.Take_Smting("或许应该把剑插到火堆里试试");
                        break;

                }

            }

        }
            

    }


    IEnumerator Wait()
    {
        
        // With the int overload the pause is 0, 1 or 2 whole seconds.
        int ii = UnityEngine.Random.Range(0, 3);
        yield return new WaitForSeconds(ii);

        is_true = false;
        CanMove = true;
        time = 0;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player"))
        {
            // Fades the sprite's alpha to 0.8 over one second on entry; exit fades it to 0 over
            // 0.2 seconds.
            sprite.DOFade(0.8f, 1);
            Is_Can_Take = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player"))
        {
            sprite.DOFade(0, 0.2f);
            Is_Can_Take = false;
        }
    }





}
