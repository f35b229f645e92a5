// Stand-in for Unity's UI and event system: UnityEvent, Graphic, Image, Text, Button, and the
// pointer and drag interfaces with PointerEventData, dispatched by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// UnityEvent calls its scene-set handlers through Engine.Run, then its code-added listeners,
    /// each over a copy of its list, and logs listener exceptions instead of rethrowing them.
    /// ExecuteEvents hands a pointer event to each active and enabled handler component on the
    /// target.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        // Handlers set in the scene (target and method name): an instantiated copy points at
        // the clone's own target.
        List<(Object target, string method)> persistent = new List<(Object, string)>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void AddPersistentListener(Object target, string method) => persistent.Add((target, method));

        public void Invoke()
        {
            foreach (var p in persistent.ToList())
                if (p.target)
                    Engine.Run((Component)p.target, p.method, null);
            foreach (UnityAction a in listeners.ToList())
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal UnityEvent Clone(Func<object, object> remap)
        {
            UnityEvent e = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (var p in persistent)
                e.persistent.Add(((Object)remap(p.target), p.method));
            return e;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public Vector2 pressPosition;
        public GameObject pointerDrag;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData e); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData e); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData e); }

    // The host sends pointer events to an object's handlers, as the event system would.
    public static class ExecuteEvents
    {
        public static void Execute<T>(GameObject target, Action<T> handler) where T : IEventSystemHandler
        {
            foreach (T h in target.GetComponents<T>())
            {
                if (h is Behaviour b && !b.isActiveAndEnabled)
                    continue;
                try
                {
                    handler(h);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public static Material defaultGraphicMaterial = new Material("Default UI Material");
        public Color color = Color.white;
        Material mat;
        public Material material { get => mat ?? defaultGraphicMaterial; set => mat = value; }
    }


    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData e)
        {
            // Only interactable is checked; Unity's Button also ignores clicks while it is
            // disabled or inactive, and clicks not made with the left button.
            if (interactable)
                onClick.Invoke();
        }
    }
}
