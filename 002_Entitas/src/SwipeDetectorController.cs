/*
 * Reports a horizontal swipe of the first touch: where the touch began and ended, a horizontal
 * move longer than minSwipeDistance pixels (and longer than its vertical move) raises OnSwipeEvent
 * with the direction the finger went. Nothing is reported while detectionEnabled is false.
 */
using UnityEngine;

public class SwipeDetectorController : MonoBehaviour
{
    public enum Direction { LEFT, RIGHT }

    public delegate void SwipeEvent(Direction direction);
    public event SwipeEvent OnSwipeEvent;

    public bool detectionEnabled = true;

    [SerializeField] private float minSwipeDistance = 50f;

    private Vector2 startPosition;
    private bool tracking;

    private void Update()
    {
        if (!detectionEnabled || Input.touchCount <= 0)
        {
            tracking = false;
            return;
        }

        Touch touch = Input.GetTouch(0);

        if (touch.phase == TouchPhase.Began)
        {
            startPosition = touch.position;
            tracking = true;
        }
        else if (touch.phase == TouchPhase.Ended && tracking)
        {
            tracking = false;
            float deltaX = touch.position.x - startPosition.x;
            float deltaY = touch.position.y - startPosition.y;

            if (Mathf.Abs(deltaX) >= minSwipeDistance && Mathf.Abs(deltaX) > Mathf.Abs(deltaY) && OnSwipeEvent != null)
            {
                OnSwipeEvent(deltaX > 0 ? Direction.RIGHT : Direction.LEFT);
            }
        }
    }
}
