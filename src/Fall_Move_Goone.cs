/*
 * Spawns a falling attack at a random child of one of two named scene anchors. It moves along its
 * up axis for 1.5 s, then fades out over 0.5 s and destroys itself, dealing 1 damage to the player
 * on contact. Start picks the anchor side with a coin flip and sets dir. dir flips the sprite's y
 * scale and signs the travel in Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Fall_Move_Goone : MonoBehaviour
{
    public GameObject player_game;
    public GameObject[] Tr_Z;
    public GameObject[] Tr_F;

    Transform tr_zz;
    Transform tr_fx;
    int dir = 1;

    public float speed=5f;
    void Start()
    {
        tr_zz = GameObject.Find("堕落骑士正向").transform;
        tr_fx = GameObject.Find("堕落骑士反向").transform;

        player_game = FindObjectOfType<Player>().gameObject;

        // The arrays are rebuilt from the anchors' children on every spawn, which overwrites any
        // values set in the inspector.
        Tr_Z = new GameObject[tr_zz.childCount];
        Tr_F = new GameObject[tr_fx.childCount];
        
        for (int i = 0; i < tr_zz.childCount; i++)
        {
            Tr_Z[i] = tr_zz.GetChild(i).transform.gameObject;
        }
        for (int i = 0; i < tr_fx.childCount; i++)
        {
            Tr_F[i] = tr_fx.GetChild(i).transform.gameObject;
        }
        // Random.Range(0,2) returns 0 or 1, so each side has an even chance.
        if (Random.Range(0, 2) <= 0)
        {
           
            transform.position = Tr_Z[Random.Range(0, Tr_Z.Length)].transform.position;
            dir = 1;
            transform.localScale = new Vector3(1, dir, 0);
        }
        else
        {
            dir = -1;
            transform.localScale = new Vector3(1, dir, 0);
            transform.position = Tr_F[Random.Range(0, Tr_F.Length)].transform.position;

        }
        StartCoroutine(Wait_time());

    }

    // Update is called once per frame
    void Update()
    {
        // Movement uses Time.deltaTime rather than a Chronos timeline.
        transform.Translate(Vector3.up * dir * Time.deltaTime * speed);
    }

    IEnumerator Wait_time()
    {
        // Fades out after 1.5 s of travel and is then removed.
        yield return new WaitForSeconds(1.5f);
        GetComponent<SpriteRenderer>().DOFade(0f, 0.5f).OnComplete(() => Destroy(gameObject));
    }
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player"))
        {
            // The attack is not destroyed on hit, so it can strike again if the player re-enters
            // it before the fade ends.
            collision.gameObject.GetComponent<Player>().Injurd(1);
        }
    }
    
}
