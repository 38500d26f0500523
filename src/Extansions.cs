/*
 * Maps a world position to a canvas point by scaling the camera's viewport coordinates by the
 * canvas size, defaulting to the main camera. For example, viewport (0.5, 0.25) on a 1920x1080
 * canvas gives (960, 270), measured from the bottom-left.
 */
using UnityEngine;

public static class Extansions
{
    public static Vector2 WorldToCanvas( this Canvas canvas, Vector3 world_position, Camera camera = null)
    {
        if( camera == null )
        {
            camera = Camera.main;
        }
     
        Vector3 viewport_position= camera.WorldToViewportPoint(world_position);
        RectTransform canvas_rect = canvas.GetComponent<RectTransform>();
 
        return new Vector2(
            (viewport_position.x * canvas_rect.sizeDelta.x),
            (viewport_position.y * canvas_rect.sizeDelta.y));
    }
}
