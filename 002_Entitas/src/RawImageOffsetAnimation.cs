/*
 * Scrolls a RawImage's texture by moving its uvRect offset at offsetSpeed units per second while
 * keeping the tiling size fixed.
 */
using UnityEngine;
using UnityEngine.UI;

public class RawImageOffsetAnimation : MonoBehaviour
{
    public RawImage img;
    public Vector2 offsetSpeed;

    Vector2 movement = Vector2.zero;
    private Vector2 tiling;

    void Start()
    {
        if (img == null)
        {
            img = GetComponent<RawImage>();
        }

        // Tiling is taken once from the inspector-set uvRect, and every frame rebuilds the rect
        // with this size.
        tiling = new Vector2(img.uvRect.width, img.uvRect.height);
    }

    void Update()
    {
        // The offset keeps growing without wrapping. For example, a speed of (0.1, 0) adds 0.1 per
        // second to the x offset.
        movement += offsetSpeed * Time.deltaTime;
        img.uvRect = new Rect(movement, tiling);
    }
}
