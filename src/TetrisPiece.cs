/*
 * Makes a tower piece clickable. While the piece is hovered, it is tinted white when clicks are
 * allowed and red during the cooldown. Clicking it adds 10 points, spawns particleS, briefly
 * shakes the camera and removes the piece.
 */
using UnityEngine;

public class TetrisPiece : MonoBehaviour
{
    public GameObject particleS;
    private Renderer renderer1;
    private bool entered;
    private Color startcolor;
    void Start()
    {
        renderer1 = GetComponentInChildren<Renderer>();
    }

    void Update()
    {
        if (!entered)
            return;
        if (GameManager.canClick&&renderer1.material.color != Color.white)
            renderer1.material.color = Color.white;
        if (!GameManager.canClick && renderer1.material.color != Color.red)
            renderer1.material.color = Color.red;
    }

    private void OnMouseDown()
    {
        if (GameManager.canClick)
        {
            GameManager.score+= 10;
            Instantiate(particleS, transform.position, Quaternion.identity);
            CameraShake.shakeDuration = 0.1f;
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so this call still runs and starts the
            // click cooldown.
            GameManager.Clicked();
        }
    }

    private void OnMouseEnter()
    {
        // The color from before the hover is saved so OnMouseExit can restore it.
        startcolor = renderer1.material.color; 
        entered = true;
    }
    private void OnMouseExit()
    {
        entered = false;
        renderer1.material.color = startcolor;
    }
}
