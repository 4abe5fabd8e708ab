/*
 * Passes Unity EventSystem drag and pointer events on this object to optional callbacks.
 * Begin-drag becomes OnSwipeStart, drag and end-drag become OnSwipe and OnSwipeEnded, and
 * pointer-down becomes OnTap.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class TipSwipeController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler
{
    public UnityAction OnSwipeStart { get; set; }

    public UnityAction<Vector2> OnSwipe { get; set; }

    public UnityAction<Vector2> OnSwipeEnded { get; set; }

    public UnityAction OnTap { get; set; }
    
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (OnSwipeStart != null)
            OnSwipeStart();
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The screen position is turned into a world position through the main camera, and the
        // Vector2 cast drops z.
        var touchPosition = (Vector2)Camera.main.ScreenToWorldPoint(eventData.position);

        if (OnSwipe != null)
            OnSwipe(touchPosition);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        var touchPosition = (Vector2)Camera.main.ScreenToWorldPoint(eventData.position);
        if (OnSwipeEnded != null)
            OnSwipeEnded(touchPosition);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (OnTap != null)
            OnTap();
    }
}
