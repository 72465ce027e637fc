/*
 * Raises or lowers motionCenter while the pointer is over this UI element, with down choosing the
 * direction. The speed builds up while the element is hovered and drains away after the pointer
 * leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraUpDown : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    float upDownAcceleration = 0.05f, minHight = -0.5f, maxHight = 200;
    public bool down;
    public GameObject motionCenter;
    float upDownSpeed;
    bool move;
    void Update()
    {
        if (move)
        {
            // Translate is not scaled by Time.deltaTime here, so the speed is in units per frame.
            // It grows by 0.05 per second to the 0.1 cap, which takes 2 seconds.
            upDownSpeed += upDownAcceleration * Time.deltaTime;
            if (upDownSpeed >= 0.1)
                upDownSpeed = 0.1f;
            if (down)
            {
                // The height bound is checked before each step, so a step of up to 0.1 can carry
                // the object past -0.5 or 200.
                if (motionCenter.transform.position.y > minHight)
                    motionCenter.transform.Translate(0, -upDownSpeed, 0);
            }
            else
            {
                if (motionCenter.transform.position.y < maxHight)
                    motionCenter.transform.Translate(0, upDownSpeed, 0);
            }
        }
        else
        {
            if (upDownSpeed > 0)
            {
                // The clamp stops the falling speed at 0.
                upDownSpeed = Mathf.Clamp(upDownSpeed - upDownAcceleration * Time.deltaTime, 0, 1);
                if (down)
                {
                    if (motionCenter.transform.position.y > minHight)
                        motionCenter.transform.Translate(0, -upDownSpeed, 0);
                }
                else
                {
                    if (motionCenter.transform.position.y < maxHight)
                        motionCenter.transform.Translate(0, upDownSpeed, 0);
                }
            }
        }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        move = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        move = false;
    }
}
