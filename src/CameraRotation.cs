/*
 * Spins the rotationCenter object about its vertical axis while the pointer rests on this UI
 * element, easing the turn in on enter and out on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraRotation : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    float smoothAmount = 0.7f;
    public bool left;
    bool turn;
    public GameObject rotationCenter;
    float smoothSpeed;

    void Update()
    {
        TurningCamera();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        turn = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        turn = false;
    }

    void TurningCamera()
    {
        if (turn)
        {
            // Rotate is not scaled by Time.deltaTime here, so smoothSpeed is in degrees per frame.
            // It grows by 0.7 per second up to 1 and reaches that cap after about 1.4 seconds.
            smoothSpeed += smoothAmount * Time.deltaTime;
            if (smoothSpeed >= 1)
                smoothSpeed = 1;
            if (left)
                rotationCenter.transform.Rotate(0, smoothSpeed, 0);
            else
                rotationCenter.transform.Rotate(0, -smoothSpeed, 0);
        }
        else
        {
            if (smoothSpeed > 0)
            {
                // After the pointer leaves, the speed falls at the same rate, so the turn
                // continues in the same direction until it reaches 0.
                smoothSpeed = Mathf.Clamp(smoothSpeed - smoothAmount * Time.deltaTime, 0, 1);
                if (left)
                    rotationCenter.transform.Rotate(0, smoothSpeed, 0);
                else
                    rotationCenter.transform.Rotate(0, -smoothSpeed, 0);
            }
        }
    }
}
