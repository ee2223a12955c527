/*
 * Lets the user drag an object horizontally and fling it, then slows it down. Every frame, the
 * position is clamped within minSlideAreaX..maxSlideAreaX. In the Horizontal state, each Update
 * either starts a drag, follows the pointer, turns the last pointer move into a velocity on
 * release, or applies decaying inertia. All moves go through the position property, so OnSwipeMove
 * listeners see each one.
 */
using UnityEngine;

public class SwipeSlider : MonoBehaviour
{
    public enum SlideState
    {
        None,
        Horizontal,
    }

    public SlideState State = SlideState.Horizontal;


    public Camera swipeCamera;

    public float minSlideAreaX = -1.0f;
    public float maxSlideAreaX = 1.0f;

    public float slideStrength = 1.0f;
    public float slideMaxStrength = 10.0f;
    public float accelerationVelocity = 0.85f;

    Vector3 _preMousePos = Vector3.zero;
    Vector3 _dragStartOffset = Vector3.zero;
    Vector3 _dragStartPosition = Vector3.zero;
    Vector3 _acceleration = Vector3.zero;

    bool _isOtherObjectSwipeNow;
    bool _currentObjectSwipeStarted;

    public event System.Action OnScrollFinishedEvent;
    public event System.Action<Vector3> OnSwipeMove;

    // Use this for initialization
    protected void Start()
    {
        swipeCamera = swipeCamera != null ? swipeCamera : Camera.main;
    }

    public Vector3 position
    {
        get { return transform.position; }
        // The clamp at the end of every Update also goes through here, so OnSwipeMove is raised
        // every frame even when nothing moves.
        set
        {
            transform.position = value;
            if (OnSwipeMove != null)
            {
                OnSwipeMove(transform.position);
            }
        }
    }

    protected void Update()
    {
        switch (State)
        {
            case SlideState.None:
                if (OnScrollFinishedEvent != null)
                {
                    OnScrollFinishedEvent();
                    // Clearing the event drops every subscriber, so in the None state the event
                    // fires once per subscription.
                    OnScrollFinishedEvent = null;
                }
                break;
            case SlideState.Horizontal:
                var c = gameObject.GetComponent<Collider>();
                var isSwipe = Util.swipeTest(swipeCamera, c);

                if (isSwipe)
                {
                    // A drag starts only if no other swipe was seen on the last idle frame. The
                    // pointer's start is recorded so the object keeps its offset from the pointer
                    // instead of snapping to it.
                    if (!_isOtherObjectSwipeNow && !_currentObjectSwipeStarted)
                    {
                        _currentObjectSwipeStarted = true;

                        var worldPosition = swipeCamera.ScreenToWorldPoint(Input.mousePosition);

                        _dragStartPosition = position;
                        _dragStartOffset = worldPosition;

                    }
                    else if (_currentObjectSwipeStarted)
                    {
                        var worldPosition = swipeCamera.ScreenToWorldPoint(Input.mousePosition);

                        Vector3 dragOffset = Vector3.zero;
                        // Only x follows the pointer. Example: a drag started at pointer x 0.2
                        // with the object at 1.0, and the pointer now at -0.3, gives x 0.5. Y and
                        // z stay at their start values.
                        dragOffset.x = worldPosition.x - _dragStartOffset.x;
                        position = dragOffset + _dragStartPosition;
                    }
                    else
                    {

                    }
                }
                else
                {
                    if (_currentObjectSwipeStarted)
                    {
                        _currentObjectSwipeStarted = false;
                        _isOtherObjectSwipeNow = false;
                        // The release velocity is last frame's pointer move in screen pixels times
                        // slideStrength, with only x kept and clamped. For example, a 30 pixel
                        // move with strength 1 and max 10 gives 10.
                        _acceleration = (Input.mousePosition - _preMousePos) * slideStrength;
                        _acceleration = new Vector3(Mathf.Clamp(_acceleration.x, -slideMaxStrength, slideMaxStrength), 0, 0);
                    }
                    else
                    {
                        _isOtherObjectSwipeNow = Util.swipeTest();

                        // The decay is per frame: at 0.85, the speed is about 20% of its start
                        // after ten frames.
                        _acceleration *= accelerationVelocity;

                        position += _acceleration * Time.deltaTime;

                        // Below a squared speed of 0.0001 the velocity snaps to zero. The finish
                        // event fires only if the velocity was still nonzero, so an object at rest
                        // does not repeat it.
                        if (_acceleration.sqrMagnitude < 0.0001)
                        {
                            bool wasMoving = _acceleration.sqrMagnitude > 0;
                            _acceleration = Vector3.zero;
                            if (wasMoving && OnScrollFinishedEvent != null)
                            {
                                OnScrollFinishedEvent();
                            }
                        }
                        else if (_acceleration.sqrMagnitude >= slideMaxStrength * slideMaxStrength)
                        {
                            _acceleration = _acceleration.normalized * slideMaxStrength;
                        }
                    }

                }
                _preMousePos = Input.mousePosition;

                break;
        }

        var clampedPosition = position;
        clampedPosition.x = Mathf.Clamp(clampedPosition.x, minSlideAreaX, maxSlideAreaX);
        position = clampedPosition;
    }

    public void AddForce(Vector3 acceleration)
    {
        // Replaces the current velocity; anything above slideMaxStrength is scaled back after the
        // next decay step.
        _acceleration = acceleration;
    }

    public void SetSliderPosition(UIAnchor.Side side)
    {
        _acceleration = Vector3.zero;

        switch (side)
        {
            case UIAnchor.Side.BottomLeft:
            case UIAnchor.Side.Left:
            case UIAnchor.Side.TopLeft:
                var leftPosition = position;
                // Left anchors move to maxSlideAreaX and right anchors to minSlideAreaX. Centre
                // anchors use the midpoint; for example, -1 and 1 give 0.
                leftPosition.x = maxSlideAreaX;
                position = leftPosition;
                break;
            case UIAnchor.Side.Top:
            case UIAnchor.Side.Bottom:
            case UIAnchor.Side.Center:
                var centerPosition = position;
                centerPosition.x = (maxSlideAreaX - minSlideAreaX) * 0.5f + minSlideAreaX;
                position = centerPosition;
                break;
            case UIAnchor.Side.TopRight:
            case UIAnchor.Side.Right:
            case UIAnchor.Side.BottomRight:
                var rightPosition = position;
                rightPosition.x = minSlideAreaX;
                position = rightPosition;

                break;
        }
    }
}
