/*
 * Drives an orthographic camera over a grid sprite. Each frame it recomputes pan limits and a zoom
 * range from the safe area, the notch marker transforms and a viewport rect. It then applies zoom
 * from a pinch, the scroll wheel or hotkeys, and panning from the wheel, hotkeys and drags. Zoom
 * builds up in orthSize and is copied to the camera's orthographicSize. Movement builds up in a
 * local copy of the position, which is clamped and written back at the end of Update. When zooming
 * out, PredictionCam.ins supplies edge values for the new size, and the camera is nudged back
 * inside the limits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Cam : MonoBehaviour
{
    private Camera thisCam;
    private Vector3 middle;
    public SpriteRenderer grid;
    private Bounds gridBounds;
    /// <summary>
    /// Holds only the grid's half-extents and ignores gridBounds.center, so every limit built from
    /// it is symmetric about the world origin.
    /// </summary>
    private Vector3 gridTopRight;
    /// <summary>
    /// Target size. Every input path clamps it to min..max before it reaches
    /// thisCam.orthographicSize.
    /// </summary>
    private float orthSize;

    /// <summary>
    /// Added to every pan limit, matching the 0.5 start position set in Start.
    /// </summary>
    float camOffset = 0.5F;
    float moveSpeed = 5f;
    /// <summary>
    /// Lerp factor for panning: Lerp(x, x + 5, 0.25) gives x + 1.25, so a held move key pans 1.25
    /// units per frame.
    /// </summary>
    float moveRate = 0.25f;
    float zoomSpeed = 8f;
    /// <summary>
    /// Lerp factor for zooming: Lerp(s, s - 8, 0.25) gives s - 2, so each wheel notch or each frame
    /// a zoom key is held changes the size by 2.
    /// </summary>
    float zoomRate = 0.25f;

    /// <summary>
    /// min, max and breakOut are recomputed at the start of every Update, so they follow the
    /// viewport rect as it resizes.
    /// </summary>
    private float min;
    private float max;
    private float breakOut;

    public RectTransform notch;
    public Transform notchLeft;
    public Transform notchRight;
    public Transform notchBottom;
    public Transform background;

    public CanvasScaler canvas;

    public Button moveButton;
    public bool move;
    /// <summary>
    /// World point under the pointer when a drag began. Each drag frame compares against it.
    /// </summary>
    private Vector3 startClick;

    public RectTransform viewPort;

    public PlannerMenu menu;

    // Start is called before the first frame update
    void Start()
    {
        thisCam = GetComponent<Camera>();
        gridBounds = grid.bounds;
        gridTopRight = new Vector3(gridBounds.extents.x, gridBounds.extents.y, 0);
        orthSize = thisCam.orthographicSize;
        middle = new Vector3(0.5F, 0.5F, transform.position.z);
        // The camera starts at (0.5, 0.5) and keeps its own z.
        transform.position = middle;

        // On phones the canvas scales against an 800x600 reference and matches height only
        // (matchWidthOrHeight = 1).
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            canvas.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            canvas.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            canvas.referenceResolution = new Vector2(800, 600);
            canvas.matchWidthOrHeight = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Rect safeArea = SafeArea.ins.GetSafeArea();
        // Turns the safe area's pixel rect into normalized anchors. On a 2000-pixel-wide screen, a
        // safe area at x 100 with width 1800 gives anchor x 0.05 to 0.95.
        Vector2 anchorMin = safeArea.position;
        Vector2 anchorMax = safeArea.position + safeArea.size;
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;
        notch.anchorMin = anchorMin;
        notch.anchorMax = anchorMax;

        // World points at the screen center and the midpoints of each edge, used to measure
        // margins and to compare against the predicted edges.
        Vector3 center = thisCam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
        Vector3 right = thisCam.ViewportToWorldPoint(new Vector3(1f, 0.5f, 0));
        Vector3 left = thisCam.ViewportToWorldPoint(new Vector3(0, 0.5f, 0));
        Vector3 top = thisCam.ViewportToWorldPoint(new Vector3(0.5f, 1, 0));
        Vector3 bottom = thisCam.ViewportToWorldPoint(new Vector3(0.5f, 0, 0));

        // Distances from the screen center to the notch markers. The top uses the real screen edge
        // instead.
        float notchToMidLeft = notchLeft.position.x - center.x;
        float notchToMidRight = notchRight.position.x - center.x;
        float notchToMidBottom = notchBottom.position.y - center.y;
        float notchToMidTop = top.y - center.y;

        Vector3 topLeftCorner = thisCam.ViewportToWorldPoint(new Vector3(0f, 1f, 0f));
        // World position of the viewport rect's top-left corner. noteToViewLeft is how far it sits
        // right of the screen's left edge, and noteToViewTop how far it sits below the top.
        Vector3 topLeftViewport = viewPort.TransformPoint(viewPort.rect.x, -viewPort.rect.y, 0);
        float noteToViewLeft = -topLeftCorner.x - -topLeftViewport.x;
        float noteToViewTop = topLeftCorner.y - topLeftViewport.y;

        // The center moves by half those offsets. It is the x the camera locks to once the size
        // reaches breakOut.
        middle = new Vector3(0.5F - noteToViewLeft / 2, 0.5F - noteToViewTop / 2, middle.z);

        // Each limit is the grid's half-extent plus camOffset, less the distance from center to
        // marker, which keeps the marker at the grid edge. With extent x = 20 and notchToMidRight
        // = 8, maxRight = 20 + 0.5 - 8 = 12.5.
        float maxRight = gridTopRight.x + camOffset - notchToMidRight;
        float maxLeft = -gridTopRight.x + camOffset - notchToMidLeft - noteToViewLeft;
        float maxTop = gridTopRight.y + camOffset - notchToMidTop + noteToViewTop;
        float maxBottom = -gridTopRight.y + camOffset - notchToMidBottom;

        // A viewport 900 units high gives min = 7.03. A 1600x900 viewport gives breakOut = 40 *
        // 900 / 1600 = 22.5.
        min = viewPort.rect.size.y / 128;
        max = (60 + noteToViewTop + (notchBottom.position.y - bottom.y)) / 2;
        breakOut = 40 * viewPort.rect.size.y / viewPort.rect.size.x;

        Vector3 pos = transform.position;
        float size;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount == 2)
            {
                // pinch zoom
                if (Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Touch touchZero = Input.GetTouch(0);
                    Touch touchOne = Input.GetTouch(1);

                    // Takes the finger positions from the previous frame by subtracting
                    // deltaPosition. The difference is positive when the fingers spread apart.
                    Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                    Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                    float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                    float currentMagnitude = (touchZero.position - touchOne.position).magnitude;

                    float difference = currentMagnitude - prevMagnitude;

                    // The size falls by difference * 0.1 * 0.25, so spreading the fingers by 40
                    // pixels shrinks the size by 1.
                    orthSize = Mathf.Lerp(orthSize, orthSize - difference * .1f, zoomRate);

                    orthSize = Mathf.Clamp(orthSize, min, max);

                    // When zooming out, each distance is a PredictionCam edge value at the new
                    // size minus the current edge. The else-if chain fixes at most one axis per
                    // frame, bottom first, then top, then left and right, and fixes the sides only
                    // below breakOut.
                    if (orthSize > thisCam.orthographicSize)
                    {
                        float minDist = PredictionCam.ins.GetSizeBottom(orthSize, transform.position) - bottom.y;
                        float maxDist = PredictionCam.ins.GetSizeTop(orthSize, transform.position) - top.y;
                        float minXDist = PredictionCam.ins.GetSizeLeft(orthSize, transform.position) - left.x;
                        float maxXDist = PredictionCam.ins.GetSizeRight(orthSize, transform.position) - right.x;
                        Vector3 newPos = pos;

                        if (newPos.y + minDist < maxBottom)
                        {
                            pos.y = newPos.y - minDist;
                            transform.position = pos;
                        }
                        else if (newPos.y + maxDist > maxTop)
                        {
                            pos.y = newPos.y - maxDist;
                            transform.position = pos;
                        }
                        else if (orthSize < breakOut)
                        {
                            if (newPos.x + minXDist < maxLeft)
                            {
                                pos.x = newPos.x - minXDist;
                                transform.position = pos;
                            }
                            else if (newPos.x + maxXDist > maxRight)
                            {
                                pos.x = newPos.x - maxXDist;
                                transform.position = pos;
                            }
                        }
                    }
                    else if (orthSize < thisCam.orthographicSize)
                    {
                        // When zooming in, the camera moves 25% toward the midpoint of the two
                        // world points stored when the pinch started, with z forced to -10.
                        Vector3 averageTouchWorld = (touchToWorldA + touchToWorldB) / 2;
                        averageTouchWorld = new Vector3(averageTouchWorld.x, averageTouchWorld.y, -10);

                        pos = Vector3.Lerp(pos, averageTouchWorld, 0.25f);
                    }
                }
                else
                {
                    // On any two-touch frame where both fingers are not moving, the touches are
                    // stored again. The zoom-in focus is therefore the finger positions from the
                    // last such frame.
                    startZero = Input.GetTouch(0);
                    startOne = Input.GetTouch(1);
                    touchToWorldA = Camera.main.ScreenToWorldPoint(new Vector3(startZero.position.x, startZero.position.y, Camera.main.nearClipPlane));
                    touchToWorldB = Camera.main.ScreenToWorldPoint(new Vector3(startOne.position.x, startOne.position.y, Camera.main.nearClipPlane));
                }
                // Written on every two-touch frame, even when the size did not change.
                thisCam.orthographicSize = orthSize;
            }
            else
            {
                // Cleared whenever there are not exactly two touches, so a new pinch never reuses
                // old points.
                touchToWorldA = Vector3.zero;
                touchToWorldB = Vector3.zero;
            }
        } else
        {
            // While the "Scroll Zoom" axis reads exactly 1, the wheel zooms instead of panning.
            // Only a delta of exactly +1 or -1 counts, so fractional deltas do nothing here.
            if (Input.GetAxis("Scroll Zoom") == 1)
            {

                if (Input.mouseScrollDelta.y == 1)
                {
                    // The wheel is ignored while the pointer is over any UI raycast target.
                    if (!IsPointerOverUIObject())
                    {

                        orthSize = Mathf.Lerp(orthSize, orthSize - zoomSpeed, zoomRate);

                        orthSize = Mathf.Clamp(orthSize, min, max);

                        // Moving 25% toward the world point under the cursor makes the zoom-in
                        // home in on it.
                        Vector3 point = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, -10);
                        // When the clamp holds the size at min, the camera does not move.
                        if (orthSize != thisCam.orthographicSize)
                        {
                            pos = Vector3.Lerp(pos, point, 0.25f);
                        }
                    }
                }
                else if (Input.mouseScrollDelta.y == -1 && !IsPointerOverUIObject())
                {
                    // Zoom-out uses the same edge correction as the pinch path.
                    orthSize = Mathf.Lerp(orthSize, orthSize + zoomSpeed, zoomRate);

                    orthSize = Mathf.Clamp(orthSize, min, max);

                    if (orthSize != thisCam.orthographicSize)
                    {
                        float minDist = PredictionCam.ins.GetSizeBottom(orthSize, transform.position) - bottom.y;
                        float maxDist = PredictionCam.ins.GetSizeTop(orthSize, transform.position) - top.y;
                        float minXDist = PredictionCam.ins.GetSizeLeft(orthSize, transform.position) - left.x;
                        float maxXDist = PredictionCam.ins.GetSizeRight(orthSize, transform.position) - right.x;
                        Vector3 newPos = pos;

                        if (newPos.y + minDist < maxBottom)
                        {
                            pos.y = newPos.y - minDist;
                            transform.position = pos;
                        }
                        else if (newPos.y + maxDist > maxTop)
                        {
                            pos.y = newPos.y - maxDist;
                            transform.position = pos;
                        }
                        else if (orthSize < breakOut)
                        {
                            if (newPos.x + minXDist < maxLeft)
                            {
                                pos.x = newPos.x - minXDist;
                                transform.position = pos;
                            }
                            else if (newPos.x + maxXDist > maxRight)
                            {
                                pos.x = newPos.x - maxXDist;
                                transform.position = pos;
                            }
                        }
                    }
                }
            }
            else if (!menu.inputFocused)
            {

                // Keyboard zoom runs only while the menu's input field is not focused. zoomIn wins
                // when both keys are held.
                if (Input.GetKey(Hotkeys.hotkeys.zoomIn))
                {
                    orthSize = Mathf.Lerp(orthSize, orthSize - zoomSpeed, zoomRate);

                    orthSize = Mathf.Clamp(orthSize, min, max);

                    Vector3 point = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, -10);
                    if (orthSize != thisCam.orthographicSize)
                    {
                        pos = Vector3.Lerp(pos, point, 0.25f);
                    }
                }
                else if (Input.GetKey(Hotkeys.hotkeys.zoomOut))
                {
                    orthSize = Mathf.Lerp(orthSize, orthSize + zoomSpeed, zoomRate);

                    orthSize = Mathf.Clamp(orthSize, min, max);

                    if (orthSize != thisCam.orthographicSize)
                    {
                        float minDist = PredictionCam.ins.GetSizeBottom(orthSize, transform.position) - bottom.y;
                        float maxDist = PredictionCam.ins.GetSizeTop(orthSize, transform.position) - top.y;
                        float minXDist = PredictionCam.ins.GetSizeLeft(orthSize, transform.position) - left.x;
                        float maxXDist = PredictionCam.ins.GetSizeRight(orthSize, transform.position) - right.x;
                        Vector3 newPos = pos;

                        if (newPos.y + minDist < maxBottom)
                        {
                            pos.y = newPos.y - minDist;
                            transform.position = pos;
                        }
                        else if (newPos.y + maxDist > maxTop)
                        {
                            pos.y = newPos.y - maxDist;
                            transform.position = pos;
                        }
                        else if (orthSize < breakOut)
                        {
                            if (newPos.x + minXDist < maxLeft)
                            {
                                pos.x = newPos.x - minXDist;
                                transform.position = pos;
                            }
                            else if (newPos.x + maxXDist > maxRight)
                            {
                                pos.x = newPos.x - maxXDist;
                                transform.position = pos;
                            }
                        }
                    }
                }
            }

            // On desktop the size is copied to the camera every frame.
            thisCam.orthographicSize = orthSize;
        }

        // The wheel pans only when no move hotkey is held. With no wheel movement the delta is 0,
        // so pos does not change.
        if (!(Input.GetKey(Hotkeys.hotkeys.moveLeft) || Input.GetKey(Hotkeys.hotkeys.moveRight) || Input.GetKey(Hotkeys.hotkeys.moveUp) || Input.GetKey(Hotkeys.hotkeys.moveDown)))
        {
            if (Input.GetAxis("Scroll LR") == 1)
            {
                if (!IsPointerOverUIObject())
                {
                    // Negated, so scrolling up moves the camera left.
                    float x = pos.x + -Input.mouseScrollDelta.y * moveSpeed;
                    pos.x = Mathf.Lerp(pos.x, x, moveRate);
                }
            }
            else if (Input.GetAxis("Scroll Zoom") != 1)
            {
                // Vertical wheel panning is skipped while the zoom modifier is held, since the
                // wheel zooms then.
                if (!IsPointerOverUIObject())
                {
                    float y = pos.y + Input.mouseScrollDelta.y * moveSpeed;
                    pos.y = Mathf.Lerp(pos.y, y, moveRate);
                }
            }

        }
        else if (!menu.inputFocused)
        {
            // Only one direction applies per frame, checked in the order left, right, down, up.
            if (Input.GetKey(Hotkeys.hotkeys.moveLeft))
            {
                float x = pos.x - moveSpeed;
                pos.x = Mathf.Lerp(pos.x, x, moveRate);
            }
            else if (Input.GetKey(Hotkeys.hotkeys.moveRight))
            {
                float x = pos.x + moveSpeed;
                pos.x = Mathf.Lerp(pos.x, x, moveRate);
            }
            else if (Input.GetKey(Hotkeys.hotkeys.moveDown))
            {
                float y = pos.y - moveSpeed;
                pos.y = Mathf.Lerp(pos.y, y, moveRate);
            }
            else if (Input.GetKey(Hotkeys.hotkeys.moveUp))
            {
                float y = pos.y + moveSpeed;
                pos.y = Mathf.Lerp(pos.y, y, moveRate);
            }
        }

        // Scales the background with the zoom: a size of 50 gives a scale of 5.
        size = Camera.main.orthographicSize;
        background.localScale = new Vector3(size / 10, size / 10, 1);

        // In move mode the move button shows its pressed colour and the left mouse button drags
        // the world.
        if (menu.move)
        {
            moveButton.GetComponent<Image>().color = moveButton.colors.pressedColor;
            if (Input.GetMouseButtonDown(0))
                {
                startClick = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                }

                if (Input.GetMouseButton(0))
                {
                    // On desktop the touch count is 0, so the second branch handles the mouse. On
                    // phones only one-finger drags pan, which keeps a pinch from also dragging.
                    if (Input.touchCount == 1)
                    {
                        // Adding start minus current each frame keeps the grabbed world point
                        // under the pointer. Once it lines up, the difference drops to zero.
                        Vector3 diff = startClick - Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        pos += diff;
                    }
                    else if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
                    {
                        Vector3 diff = startClick - Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        pos += diff;
                    }
                }
        }
        else
        {
            // Hold space to drag the world
            if (Input.GetKeyDown(KeyCode.Space))
            {
                startClick = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }

            if (Input.GetKey(KeyCode.Space))
            {
                if (Input.touchCount == 1)
                {
                    Vector3 diff = startClick - Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    pos += diff;
                }
                else if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
                {
                    Vector3 diff = startClick - Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    pos += diff;
                }
            }
            // Resets the move button to white on every frame outside move mode.
            moveButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        // Above breakOut the camera is locked to middle.x, so only vertical panning is left.
        if (thisCam.orthographicSize < breakOut)
        {
            pos.x = Mathf.Clamp(pos.x, maxLeft, maxRight);
            pos.y = Mathf.Clamp(pos.y, maxBottom, maxTop);
            transform.position = pos;
        }
        else
        {
            pos.x = middle.x;
            pos.y = Mathf.Clamp(pos.y, maxBottom, maxTop);
            transform.position = pos;
        }

    }

    /// <summary>
    /// Raycasts every EventSystem raycaster at the mouse position. Any hit counts, including
    /// non-interactive graphics that are raycast targets.
    /// </summary>
    bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    /// <summary>
    /// The two touches and their world points from the last non-moving pinch frame. The world
    /// points are zero when there is no pinch.
    /// </summary>
    Touch startZero;
    Touch startOne;

    Vector3 touchToWorldA;
    Vector3 touchToWorldB;
}
