/*
 * Turns and lifts the object steadily each frame, with both speeds given per second.
 */
using UnityEngine;

public class CinematicCamera : MonoBehaviour
{
    public float upSpeed, sideSpeed;
    private void LateUpdate()
    {
        transform.Rotate(0, sideSpeed*Time.deltaTime, 0);
        transform.Translate(0, upSpeed*Time.deltaTime, 0);
    }
}
