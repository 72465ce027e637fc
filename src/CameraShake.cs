/*
 * Jitters the object's local position while the static shakeDuration, which other scripts set,
 * counts down. Afterwards it returns x and z to the values they had when the component was
 * enabled.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1;
    public static float shakeDuration;
    Vector3 originalPos;
    private void OnEnable()
    {
        originalPos = transform.localPosition;
    }
    void Update()
    {
        if (shakeDuration > 0)
        {
            // The current y is used in place of the stored one, so the shake does not undo
            // vertical camera movement.
            transform.localPosition = new Vector3(originalPos.x, transform.localPosition.y, originalPos.z) + Random.insideUnitSphere * shakeAmount;
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            transform.localPosition = new Vector3(originalPos.x, transform.localPosition.y , originalPos.z);
        }
    }
}
