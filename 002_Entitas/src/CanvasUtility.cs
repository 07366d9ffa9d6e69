/*
 * Converts a world point into a position on a UI canvas whose origin is the canvas centre, so the
 * result can be set directly as an anchored position.
 */
using UnityEngine;

public static class CanvasUtility
{
    public static Vector2 WorldToViewPort(Vector3 worldPosition, RectTransform canvasRect)
    {
        Vector2 vpPosition = Camera.main.WorldToViewportPoint(worldPosition);
        // Example: for a 1080×1920 canvas, viewport (0.5, 0.5) gives (0, 0) and viewport (1, 1)
        // gives (540, 960).
        Vector2 pixelPositionOnCanvas = new Vector2(vpPosition.x * canvasRect.sizeDelta.x - canvasRect.sizeDelta.x * 0.5f,
            vpPosition.y * canvasRect.sizeDelta.y - canvasRect.sizeDelta.y * 0.5f);

        return pixelPositionOnCanvas;
    }
}
