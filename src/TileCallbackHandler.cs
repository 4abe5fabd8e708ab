/*
 * Passes each pointer-down event that Unity's event system sends to this object on to the OnTap
 * delegate, if one is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TileCallbackHandler : MonoBehaviour, IPointerDownHandler
{
    public UnityAction OnTap;

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        if (OnTap != null)
        {
            OnTap();
        }
    }

    #endregion
}
