/*
 * A long press is measured across frames: OnPointerDown records Time.time, Update compares the
 * time elapsed against Press_Time, and clearing is_Down right after invoking stops it from firing
 * again until the next press. Releasing early cancels the press.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A long press: holding the pointer down for Press_Time invokes onPress once.
/// </summary>
public class ButtonExtension : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float Press_Time = 0.5f;
    public UnityEvent onPress = new UnityEvent();
    bool is_Down;
    float down_Time;

    public void OnPointerDown(PointerEventData eventData)
    {
        is_Down = true;
        down_Time = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        is_Down = false;
    }

    void Update()
    {
        // Holding past Press_Time fires the event once; for example, with 0.5, a press held for 2
        // seconds still invokes onPress a single time.
        if (is_Down && Time.time - down_Time >= Press_Time)
        {
            is_Down = false;
            onPress.Invoke();
        }
    }
}
