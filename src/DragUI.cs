/*
 * A drag moves through three handlers. OnBeginDrag arms it and hands Card_Manger a copy of the
 * card's material. OnDrag moves the card, works out On_Delet from the card's local height and
 * passes the pointer's world point to Cards_Set. OnEndDrag then does one of four things: it
 * discards the card, returns it to the hand, triggers the attack Icon, or applies the card through
 * Use_Card. After a discard, an Icon attack or a Use_Card, the card goes through Leave_Hand. The
 * Draging flag keeps OnDrag and OnEndDrag idle when OnBeginDrag bailed out on NoDrag.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drags a hand card with the pointer while enabled (the hand is rolled out, or a long press) and
/// NoDrag is false. An attack card shows its Icon in the world and is played on the enemy under
/// it; other cards are played by dropping them on the field. Dragged down below Limit_Pos the card
/// is over the delete mark and is discarded.
/// </summary>
public class DragUI : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static bool NoDrag;
    public GameObject Icon;
    public float Field_Height = 150;//拖到手牌上方多远算出牌

    Card card;
    Material material;
    bool Draging;
    bool On_Delet;

    void Start()
    {
        card = GetComponent<Card>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (NoDrag)
            return;
        // With no layout yet, the fallback numbers set the thresholds. Dropping below local y -400
        // discards the card. Playing it needs a height above -396 + 150 = -246.
        if (card.Limit_Pos == 0)//手牌还没展开过，没有位置：按展开后最下面一排算
        {
            card.Pos = new Vector3(transform.localPosition.x, -396);
            card.Angle = transform.eulerAngles.z;
            card.Limit_Pos = -400;
        }
        Draging = true;
        // The material is copied so that fading touches only this card; the same copy later goes
        // to Card_Des.
        GetComponent<Image>().material = new Material(GetComponent<Image>().material);
        material = GetComponent<Image>().material;
        Card_Manger.Instance.Card_Move(material);
        Card_Manger.Instance.Show_Delet_Obj(true);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!Draging)
            return;
        transform.position = eventData.position;
        // On_Delet is worked out again on every drag event, so the last OnDrag before release
        // decides a discard.
        On_Delet = transform.localPosition.y < card.Limit_Pos;
        Card_Manger.Instance.Show_Delet_Obj(true, On_Delet);
        Vector3 world = Camera.main.ScreenToWorldPoint(eventData.position);
        Card_Manger.Instance.Cards_Set(world);
        if (Icon != null)
        {
            //攻击卡：卡牌隐去，图标跟着指针
            bool show_Icon = !On_Delet && transform.localPosition.y > card.Pos.y + Field_Height;
            Icon.SetActive(show_Icon);
            Icon.transform.position = new Vector3(world.x, world.y, 0);
            GetComponent<Image>().DOFade(show_Icon ? 0 : 1, 0.1f);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!Draging)
            return;
        Draging = false;
        Card_Manger.Instance.Show_Delet_Obj(false);
        if (On_Delet)
        {
            Leave_Hand();
            return;
        }
        // This height check comes after the discard check, so a card that is low enough for both
        // is discarded, not returned.
        if (transform.localPosition.y <= card.Pos.y + Field_Height)
        {
            card.back_cards();
            return;
        }
        if (Icon != null)
        {
            Icon_Find icon_Find = Icon.GetComponent<Icon_Find>();
            // With no enemy under the icon, the card returns to the hand and is not spent.
            if (icon_Find.target == null)
            {
                Icon.SetActive(false);
                Card_Manger.Instance.Dont_Find();
                card.back_cards();
                return;
            }
            //图标的动画：Set_Parse、Injuer_This、Anim_False
            Icon.GetComponent<Animator>().SetTrigger("Att");
        }
        else
        {
            // Cards with an Icon never reach Use_Card; they leave the hand after triggering the
            // Icon's Att animation.
            Use_Card(card.card_Catrl);
        }
        Leave_Hand();
    }

    /// <summary>
    /// The card leaves the hand, played or discarded; with a dropped card waiting (Beyond), its
    /// place goes to that card.
    /// </summary>
    void Leave_Hand()
    {
        enabled = false;//褪色中的卡牌不能再拖
        Card_Manger manger = Card_Manger.Instance;
        // With a dropped card waiting, this card's Card_index goes to Add_Card_Re together with
        // the waiting card's ctrl_Type. It returns before the plain Card_Des call.
        if (manger.Beyond && manger.Bey_Card != null)
        {
            manger.Dont_Move_cards.SetActive(true);
            manger.Card_Des(material, card.Card_index, gameObject, true);
            manger.Add_Card_Re(manger.Bey_Card.GetComponent<Go_CardPack>().ctrl_Type, card.Card_index);
            manger.Bey_Card_Do();
            return;
        }
        manger.Card_Des(material, card.Card_index, gameObject);
    }

    void Use_Card(Card_Ctrl card_Ctrl)
    {
        // Kinds with no case below leave the game unchanged in this method.
        switch (card_Ctrl)
        {
            case Card_Ctrl.Add_Heath_Card:
                View_manger.Instace.Add_Heath(1);
                break;
            case Card_Ctrl.Add_Heath_Super:
                View_manger.Instace.Add_Heath(3);
                break;
            case Card_Ctrl.Gold_Sword:
                // The weapon cards set attack and weapon together: Gold_Sword gives attack 2 with
                // weapon 1, and Iron_Axe gives attack 3 with weapon 2.
                Game_Manger.game_Manger.Set_Att(2);
                Player.Instace.Set_Weapon(1);
                break;
            case Card_Ctrl.Iron_Axe:
                Game_Manger.game_Manger.Set_Att(3);
                Player.Instace.Set_Weapon(2);
                break;
            case Card_Ctrl.Protect:
                Player.Instace.Set_D(true);
                // Protect turns on Set_D and sets Dont_Injure_num to 3.
                Player.Instace.Dont_Injure_num = 3;
                break;
            case Card_Ctrl.Speedup:
                // NormSpeed is multiplied, so the cards stack: two Speedup cards give 1.5 × 1.5 =
                // 2.25 times the starting value, and Speed is reset to the new NormSpeed.
                Game_Manger.game_Manger.NormSpeed *= 1.5f;
                Game_Manger.game_Manger.Speed = Game_Manger.game_Manger.NormSpeed;
                break;
            case Card_Ctrl.TimeLow:
                Player.Instace.doTime_Low();
                break;
            case Card_Ctrl.Giant_tanks:
                Player.Instace.doTank();
                break;
            case Card_Ctrl.Supplement:
                Card_Manger.Instance.Supple_Cards();
                break;
            case Card_Ctrl.Nojurct:
                Player.Instace.doNoJury_Time_Low();
                break;
            case Card_Ctrl.Die_all:
                Ctrl_Creat.ctrl.Clear_ALL_Emeny();
                break;
            case Card_Ctrl.Go_next:
                GO_Next.Go_next.DoTizi();
                break;
        }
    }
}
