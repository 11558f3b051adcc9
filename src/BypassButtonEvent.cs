/*
 * Relays every pointer, selection, move and submit event that reaches this object to the Button in
 * Target. A separate graphic can then act as that button's hit area and drive its press, hover and
 * highlight visuals. Each handler passes the same event data straight through, and the object
 * needs a raycast-receiving graphic for the event system to find it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BypassButtonEvent : MonoBehaviour
    , IPointerClickHandler
    , ISubmitHandler
    , IMoveHandler
    , IPointerDownHandler
    , IPointerUpHandler
    , IPointerEnterHandler
    , IPointerExitHandler
    , ISelectHandler
    , IDeselectHandler {
    /// <summary>
    /// Must be set before a click or submit arrives, because those two handlers call it without the
    /// null check the other handlers use.
    /// </summary>
    public Button Target = null;

    public void OnPointerClick( PointerEventData eventData ) {
        Target.OnPointerClick( eventData );
    }

    public void OnSubmit( BaseEventData eventData ) {
        Target.OnSubmit( eventData );
    }

    public void OnDeselect( BaseEventData eventData ) {
        if( Target != null ) {
            Target.OnDeselect( eventData );
        }
    }

    public void OnMove( AxisEventData eventData ) {
        if( Target != null ) {
            Target.OnMove( eventData );
        }
    }

    public void OnPointerDown( PointerEventData eventData ) {
        if( Target != null ) {
            Target.OnPointerDown( eventData );
        }
    }

    public void OnPointerEnter( PointerEventData eventData ) {
        if( Target != null ) {
            Target.OnPointerEnter( eventData );
        }
    }

    public void OnPointerExit( PointerEventData eventData ) {
        if( Target != null ) {
            Target.OnPointerExit( eventData );
        }
    }

    public void OnPointerUp( PointerEventData eventData ) {
        if( Target != null ) {
            Target.OnPointerUp( eventData );
        }
    }

    public void OnSelect( BaseEventData eventData ) {
        if( Target != null ) {
            Target.OnSelect( eventData );
        }
    }

}
