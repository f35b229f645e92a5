// Replacement for the joystick asset: Horizontal and Vertical follow a pointer dragged from the
// stick's centre, each from -1 to 1, and return to 0 when it is released.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float radius = 100;
    Vector2 input;

    public float Horizontal => input.x;
    public float Vertical => input.y;

    public void OnPointerDown(PointerEventData e) => OnDrag(e);

    public void OnDrag(PointerEventData e)
    {
        Vector2 d = (e.position - (Vector2)transform.position) / radius;
        input = d.magnitude > 1 ? d.normalized : d;
    }

    public void OnPointerUp(PointerEventData e) => input = Vector2.zero;
}
