/*
 * Keeps an orthographic main camera inside the gameAreaCanvas rectangle and drives pan and zoom
 * from background drag and scroll events forwarded by panZoomHandler, which Start subscribes this
 * component to. Begin and end drag add and remove tracked pointers and reset the centroid and
 * average-spread baselines. Each drag step with two or more pointers pans by the centroid's shift
 * and zooms by the ratio of old to new spread. Every write to orthographicSize goes through
 * clampZoom, which takes a full view height and returns a half. Update reruns repositionCamera
 * every frame, so any pan or zoom is pulled back inside the canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
public class CameraScaling : MonoBehaviour, IBackBeginDragHandler, IBackDragHandler, IBackEndDragHandler, IBackScrollHandler
{
    /// <summary>
    /// Largest lower bound on a full view height; clampZoom uses the smaller of this and the screen
    /// height as the minimum.
    /// </summary>
    const float nativeResHeight = 1080.0f;
    /// <summary>
    /// When set, repositionCamera takes this object's x and y as the wanted camera centre each
    /// frame, so the camera follows it within the canvas bounds.
    /// </summary>
    public GameObject cameraTarget;
    EventSystem eventSystem;

    private float touchZoomSpeed = 50f;

    private float mouseZoomSpeed = 15;
    private Vector3 mouseLast = new Vector3();
    private Vector3 mouseDelta = new Vector3();
    private ArrayList registeredTouchIDs = new ArrayList();

    /// <summary>
    /// Pointers currently dragging on the background, keyed by pointerId; filled and emptied by the
    /// begin and end drag callbacks.
    /// </summary>
    Dictionary<int, TrackedTouch> registeredTouches = new Dictionary<int, TrackedTouch>();
    private ArrayList registeredMouseButtons = new ArrayList();

    /// <summary>
    /// Centroid and average spread as of the last pointer event; each drag step compares fresh
    /// values against these to get its pan and zoom.
    /// </summary>
    Vector2 centroid;
    float averageDistance;
    // Use this for initialization

    void Awake()
    {
        Camera.main.orthographicSize = clampZoom(Camera.main.orthographicSize);
    }

    void Start()
    {
        //Get a refreence for the event system
        GameObject eventSystemObject = GameObject.Find("EventSystem");
        if (eventSystemObject == null)
        {
            Debug.LogError("Couldn't find EventSystem object in scene");
        }
        eventSystem = eventSystemObject.GetComponent<EventSystem>();
        if (eventSystem == null)
        {
            Debug.LogError("Couldn't find Event System component in EventSystem GameObject");
        }


        if (panZoomHandler.reference != null)
        {
            panZoomHandler.reference.addBeginDragListener(this);
            panZoomHandler.reference.addDragListener(this);
            panZoomHandler.reference.addEndDragListener(this);
            panZoomHandler.reference.addBackScrollListener(this);
        }
        else
        {
            Debug.LogError("No panZoomHandler found, please attach one to the background image");
        }

        // 1300 is a full view height, giving a size of 650 when it fits: on a 1920x1080 screen the
        // minimum height is 1080, and the resulting width of about 2311 fits any canvas at least
        // that wide.
        Camera.main.orthographicSize = clampZoom(1300); //default zoom
        repositionCamera();
    }

    // Update is called once per frame
    void Update()
    {
        repositionCamera();
    }

    /** 
     * Called whenever the camera is changed to ensure that the user's 
     * camera view does not show the raycast back canvas.
     */
    public void repositionCamera()
    {
        // The bounds below treat the canvas rect as symmetric about the world origin.
        RectTransform raycastBlocker = GameObject.Find("gameAreaCanvas").GetComponent<RectTransform>();
        Vector3 prevPos;
        if (cameraTarget != null)
        {
            prevPos = cameraTarget.transform.position;
        }
        else
        {
            prevPos = Camera.main.transform.position;
        }
        Vector3 newPos;

        float orthographicSize = Camera.main.orthographicSize;
        // Half-width of the view at the screen's aspect ratio, matching orthographicSize as the
        // half-height.
        float horzExtent = orthographicSize * Screen.width / Screen.height;

        float left, right, top, bottom;
        // Each bound pulls the canvas edge in by the half-extent so the view's edge, not its
        // centre, stops at the canvas edge. Example: canvas width 4000, size 650 on a 1920x1080
        // screen gives horzExtent about 1155.6 and an x range of about -844.4 to 844.4. clampZoom
        // keeps the view no larger than the canvas, so left never exceeds right for sizes set
        // through it.
        left = -raycastBlocker.rect.width / 2 + horzExtent;
        right = raycastBlocker.rect.width / 2 - horzExtent;
        bottom = -raycastBlocker.rect.height / 2 + orthographicSize;
        top = raycastBlocker.rect.height / 2 - orthographicSize;

        // z comes from the camera itself, not from cameraTarget, so following a target never
        // changes the camera's depth.
        newPos = new Vector3(prevPos.x, prevPos.y, Camera.main.transform.position.z);

        newPos.x = Mathf.Clamp(prevPos.x, left, right);
        newPos.y = Mathf.Clamp(prevPos.y, bottom, top);
        Camera.main.transform.position = newPos;
    }

    private void handleTouchZoom()
    {
        if (Input.touchCount == 2)
        {

            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);
            if (touchZero.phase != TouchPhase.Moved && touchOne.phase != TouchPhase.Moved)
            {
                return;
            }

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition * touchZero.deltaTime;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition * touchOne.deltaTime;

            float oldMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float newMagnitude = (touchZero.position - touchOne.position).magnitude;
            float magnitudeDiff = oldMagnitude - newMagnitude;


            print("zoom diff: " + magnitudeDiff);
            print("oldHeight = " + Camera.main.orthographicSize);
            float newHeight = Camera.main.orthographicSize * 2.0f + magnitudeDiff * touchZoomSpeed;
            print(newHeight);


            Camera.main.orthographicSize = clampZoom(newHeight);
        }
    }

    /**
     * Mousewheel zoom
     */
    private void handleMouseZoom()
    {
        if (Input.mouseScrollDelta.y != 0)
        {
            float newHeight = Camera.main.orthographicSize * 2.0f + ((-Input.mouseScrollDelta.y) * mouseZoomSpeed);
            Camera.main.orthographicSize = clampZoom(newHeight);
        }
    }

    private void handleTouchPan()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        Touch touch = Input.GetTouch(0);

        switch (touch.phase)
        {
            //The first time we detray a touch, register it
            case (TouchPhase.Began):
                if (!EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                {
                    registeredTouchIDs.Add(touch.fingerId);
                    print("touch began with no owner");
                }
                break;

            //if the touch has moved, move the camera             
            case (TouchPhase.Moved):
                if (registeredTouchIDs.Contains(touch.fingerId))
                    Camera.main.transform.position -= new Vector3(touch.deltaPosition.x, touch.deltaPosition.y, 0);
                break;

            //if the touch has ended, delete it
            case (TouchPhase.Canceled):
            case (TouchPhase.Ended):
                if (registeredTouchIDs.Contains(touch.fingerId))
                {
                    registeredTouchIDs.Remove(touch.fingerId);
                }
                break;
        }
    }

    private void handleMousePan()
    {
        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            registeredMouseButtons.Add(0);
        }
        if (Input.GetMouseButton(0) && registeredMouseButtons.Contains(0))
        {
            Camera.main.transform.position -= mouseDelta;
        }
        if (Input.GetMouseButtonUp(0) && registeredMouseButtons.Contains(0))
        {
            registeredMouseButtons.Remove(0);
        }
    }

    /// <summary>
    /// Verifies that the zoom distance results in the game space filling the entireity of the screen
    /// Height is in the range, and if not corrects the value
    /// Returns: Orthographic height
    /// </summary>
    private float clampZoom(float newHeight)
    {

        // Order matters: the minimum is applied first, then the canvas height cap, then the width
        // fit, so a narrow canvas wins over the minimum. Example: a request of 1300 on a 1920x1080
        // screen with a 2000-wide canvas gives a width of about 2311, so the height scales to
        // about 1125 and the method returns about 562.5.
        RectTransform raycastBlocker = GameObject.Find("gameAreaCanvas").GetComponent<RectTransform>();
        Rect raycastRect = raycastBlocker.rect;

        float minHeight;
        if (newHeight < (minHeight = Math.Min(nativeResHeight, Screen.height)))
            newHeight = minHeight;
        if (newHeight > (raycastRect.height))
            newHeight = raycastRect.height;
        float newWidth = newHeight * Screen.width / Screen.height;
        if (newWidth > raycastRect.width)
            newHeight *= raycastRect.width / newWidth;
        return newHeight / 2.0f;

    }

    /// <summary>
    /// Mean screen position of the tracked pointers. With none tracked the division gives NaN,
    /// which OnBackBeginDrag overwrites before any drag step reads it.
    /// </summary>
    private Vector2 calculateCentroid()
    {
        Vector2 centroid = new Vector2(0f, 0f);
        foreach (TrackedTouch value in registeredTouches.Values)
        {
            centroid += value.position;
        }
        return centroid / registeredTouches.Count;
    }

    /// <summary>
    /// Reads the centroid field rather than computing a fresh one, so callers must update centroid
    /// first, as the drag handlers do.
    /// </summary>
    private float calculateAvgDistance()
    {
        float averageDistance = 0.0f;
        foreach (TrackedTouch value in registeredTouches.Values)
        {
            averageDistance += Vector2.Distance(centroid, value.position);
        }
        return averageDistance / (registeredTouches.Count);
    }


    public void OnBackBeginDrag(PointerEventData eventData)
    {
        TrackedTouch touch = new TrackedTouch(eventData.pointerId, eventData.position);
        // Dictionary.Add throws if this pointerId is already tracked; the baselines are then reset
        // so the next drag step measures from the new set of pointers.
        registeredTouches.Add(eventData.pointerId, touch);
        centroid = calculateCentroid();
        averageDistance = calculateAvgDistance();

    }

    public void OnBackDrag(PointerEventData eventData)
    {
        // Throws if OnBackBeginDrag never registered this pointer. With a single pointer only its
        // position changes; pan and zoom need two or more.
        registeredTouches[eventData.pointerId].update(eventData.position);

        if (registeredTouches.Count >= 2)
        {
            //Pan towards the centroid
            Vector2 newCentroid = calculateCentroid();
            Vector2 difference = newCentroid - centroid;
            centroid = newCentroid;
            // The camera moves opposite the centroid's shift, using screen pixels directly as
            // world units, so the content follows the fingers.
            Camera.main.transform.position -= new Vector3(difference.x, difference.y, 0);

            //Zoom to adjust the avg distance to the centroid
            float newAverage = calculateAvgDistance();
            // Ratio of old to new spread: fingers moving apart from 100 to 125 give 0.8, so a size
            // of 650 becomes a height of 1040 and, after clampZoom, a size of 520, which zooms in.
            float zoomPower = averageDistance / newAverage;
            averageDistance = newAverage;

            //Stop incredible zooming in close to the centroid
            if (newAverage <= 3.0f)
            {
                // The baseline has already moved to the new spread, so the skipped zoom is
                // dropped, not carried to the next step.
                return;
            }
            float newHeight = Camera.main.orthographicSize * 2.0f * (zoomPower);
            print(newHeight);
            Camera.main.orthographicSize = clampZoom(newHeight);
        }
    }

    public void OnBackEndDrag(PointerEventData eventData)
    {
        if (!registeredTouches.ContainsKey(eventData.pointerId))
        {
            Debug.LogError("Attempted to remove previously unseen touch in CameraScaling: " + eventData.pointerId);
            return;
        }
        // Recomputing the baselines keeps the remaining pointers from seeing a jump in centroid or
        // spread on their next drag step.
        registeredTouches.Remove(eventData.pointerId);
        centroid = calculateCentroid();
        averageDistance = calculateAvgDistance();
    }

    public void OnBackScroll(PointerEventData eventData)
    {
        // Each scroll unit scales the view by 1.1: y of 1 gives about 0.909 (zoom in), y of -1
        // gives 1.1. The factor 2 is there because clampZoom expects a full height; size 650 with
        // y of 1 gives a height of about 1181.8 and, above a 1080 minimum, a size of about 590.9.
        float zoomPower = Mathf.Pow(1.1f, -eventData.scrollDelta.y);
        Camera.main.orthographicSize = clampZoom(Camera.main.orthographicSize * zoomPower * 2);
    }

    /// <summary>
    /// Per-pointer record; update moves the current position into prevPosition before storing the
    /// new one.
    /// </summary>
    private class TrackedTouch
    {
        public TrackedTouch(int ID, Vector2 pos)
        {
            touchID = ID;
            position = pos;
            prevPosition = pos;
        }

        public int touchID { get; private set; }
        public Vector2 position { get; private set; }
        public Vector2 prevPosition { get; private set; }
        public void update(Vector2 pos)
        {
            prevPosition = position;
            position = pos;
        }
    }
}
