/*
 * Tests whether the mouse cursor lies over a 2D collider, as seen through the given camera.
 */
using UnityEngine;

public class RayCastUtil
{
    public static bool isNGUIObjectDetected(Camera NGUICamera){
        Vector3 mousePosition  = Input.mousePosition;
        Vector3 point = NGUICamera.ScreenToWorldPoint(mousePosition);
        // Cast Ray
        RaycastHit2D hit = Physics2D.Raycast(point, Vector2.up);

        // if hit 
        if (hit.collider != null)
        {
            // check the position, hack
            if (Mathf.Abs(hit.point.y - point.y) < 0.1)
            {
                // Reached only when the hit is within 0.1 world units of the cursor point, so
                // colliders farther up the ray don't count.
                return true;
            }
        }
        return false;
    }
}
