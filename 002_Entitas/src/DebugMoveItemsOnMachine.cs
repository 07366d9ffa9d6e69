/*
 * Lets an object be dragged with the mouse. Start removes this component, not its GameObject,
 * unless AppConfig.showDebugStuff is true.
 */
using Facebook.Unity;
using UnityEngine;

public class DebugMoveItemsOnMachine : MonoBehaviour
{
    private CircleCollider2D collider;
    private Vector3 startPosition = Vector3.zero;

    void Start()
    {
        collider = GetComponent<CircleCollider2D>();

        if (AppConfig.showDebugStuff == false)
        {
            Destroy(this);
        }
    }

    private void OnMouseDown()
    {
        startPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    private void OnMouseDrag()
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Converts the mouse to a world point and sets it as the local position, with z forced to
        // 0.
        transform.localPosition = new Vector3(pos.x, pos.y, 0f);
    }
}
