using UnityEngine;
using UnityEngine.EventSystems;

/**
 * Interface for listening for EventSystem drag
 * events after clicking on a background object.
 */
public interface IBackBeginDragHandler
{
    /**
 * Will be called at the first OnDrag event after an
 * OnPointerDown trigger forwarded from below.
 */
    void OnBackBeginDrag(PointerEventData eventData);
}

/**
 * Interface for listening for EventSystem drag
 * events after clicking on a background object.
 */
public interface IBackDragHandler
{
    /**
     * Will be called at any OnDrag event that occurs
     * after an OnPointerDown is triggered on a
     * background object.
     * 
     */
    void OnBackDrag(PointerEventData eventData);
}

/**
 * Interface used for listening for EventSystem OnEndDrag events
 * after forwarded from a previous OnDrag event.
 */
public interface IBackEndDragHandler
{
    /**
     * Will be called at the last OnEndDrag
     * event after forwarding from an
     * OnDrag event.
     */
    void OnBackEndDrag(PointerEventData eventData);
}

/**
 * Interface used for listening for EventSystem scroll events
 * forwarded from a background object.
 */
public interface IBackScrollHandler
{
    /**
     * Will be called at a scroll event
     * forwarded from a background object.
     */
    void OnBackScroll(PointerEventData eventData);
}

/**
 * Interface used for listening for EventSystem click events
 * that were first forwarded in an OnPointerDown event. (Not
 * from a drag!)
 */
public interface IBackClickHandler
{
    /**
     * Will be called at the OnPointerClick event
     * after forwarding from an OnPointerDown event.
     */
    void OnBackClick(PointerEventData eventData);
}
