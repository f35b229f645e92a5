/*
 * The level exit, reachable through the static Go_next. DoTizi moves it to a random trs point and
 * fades and stretches it in, once until it is re-armed. When the player touches it while CanNext
 * is set, it advances the level, updates the view, changes the scene, clears the enemies, builds a
 * new map and hides itself. The hide tween's completion re-arms tizi and CanNext.
 */
using UnityEngine;
using DG.Tweening;
public class GO_Next : MonoBehaviour
{
    public Transform[] trs;
    public static GO_Next Go_next;
    public bool tizi=true;
    public bool Now_Next;
    public bool CanNext=true;

    void Start()
    {
        
    }

    void Awake()
    {
        // The static is set in Awake so that calls like Fallknight's DoTizi find it.
        Go_next = this;
    }

    void Update()
    {
        
    }
    public void DoTizi()
    {
        // Both flags are required: tizi is false after a reveal, and CanNext is false while a
        // transition is running.
        if(CanNext)
        if (tizi)
        {
            transform.position = trs[Random.Range(0, trs.Length)].position;
            tizi = false;
            GetComponent<SpriteRenderer>().DOFade(1f, 1f);
            gameObject.transform.DOScaleY(1f, 1f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        if (collision.tag.Equals("Player")&&CanNext)
        {
            // CanNext is cleared first, so further trigger hits during the 0.5 s hide do nothing.
            CanNext = false;
            Now_Next = true;
            Game_Manger.game_Manger.Now_Level++;
            View_manger.Instace.SetLevel(Game_Manger.game_Manger.Now_Level);
            Game_Manger.game_Manger.Game_Change_Scance();
            GetComponent<SpriteRenderer>().DOFade(0f, 0.5f);
            gameObject.transform.DOScaleY(0f, 0.5f).OnComplete(()=> {
                tizi = true;
                CanNext = true;
                Now_Next = true;
            });
            Ctrl_Creat.ctrl.Clear_ALL_Emeny();
            Ctrl_Creat.ctrl.Creat_map();
            
        }
    }

    
}
