/*
 * Turns a RectTransform's four world corners into screen points through the given camera and
 * counts how many fall inside the full screen rectangle. The two public checks compare that count
 * with all four or with at least one.
 */
using UnityEngine;

public static class RendererExtensions
{
    static int CountCornersVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        Rect screenBounds = new Rect(0f, 0f, Screen.width, Screen.height); // Screen space bounds (assumes camera renders across the entire screen)
        Vector3[] objectCorners = new Vector3[4];
        // Corners come back in a fixed array of four, so the count is always between 0 and 4.
        rectTransform.GetWorldCorners(objectCorners);
        int visibleCorners = 0;
        Vector3 tempScreenSpaceCorner; // Cached
        for (var i = 0; i < objectCorners.Length; i++) // For each corner in rectTransform
        {
            tempScreenSpaceCorner = camera.WorldToScreenPoint(objectCorners[i]); // Transform world space position of corner to screen space
            if (screenBounds.Contains(tempScreenSpaceCorner)) // If the corner is inside the screen
            {
                visibleCorners++;
            }
        }
        return visibleCorners;
    }

    public static bool IsFullyVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        // A rect hanging over one screen edge with two corners inside counts as visible but not
        // fully visible.
        return CountCornersVisibleFrom(rectTransform, camera) == 4; // True if all 4 corners are visible
    }


    public static bool IsVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        return CountCornersVisibleFrom(rectTransform, camera) > 0; // True if any corners are visible
    }
}
