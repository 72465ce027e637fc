/*
 * Moves the camera up and down and turns it about its vertical axis, using the Vertical and
 * Horizontal input axes or the on-screen buttons. Each button handler sets exactly one of the four
 * direction flags. Update then calls that handler again every frame, so the motion goes on until
 * NothingPressed clears the flags.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    float verticalMovementInput;
    bool up, down, right, left;
    /// <summary>
    /// Every step is scaled by Time.deltaTime, so these speeds are per second: 1.5 units of height
    /// and 60 degrees of turn.
    /// </summary>
    float upDownSpeed=1.5f, rotateSpeed=60, minHeight=-0.5f, maxHeight=200;

    void Update()
    {
        if (Input.GetAxis("Vertical")!=0)
            VerticalMovement();
        if(Input.GetAxis("Horizontal")!=0)
            HorizontalMovement();
        if ( up)
            UpPressed();
        if (down)
            DownPressed();
        if (right)
            RightPressed();
        if (left)
            LeftPressed();
    }

    void HorizontalMovement()
    {
        transform.Rotate(0, -Input.GetAxis("Horizontal")* rotateSpeed* Time.deltaTime, 0);
    }

    void VerticalMovement()
    {
        verticalMovementInput = Input.GetAxis("Vertical");
        // Once the camera is past a bound, the input is clamped so it can only lead back. At y =
        // 201, above maxHeight 200, an input of 1 becomes 0, while -1 still moves down. The check
        // runs before the move, so the camera can end one step past the bound.
        if (transform.position.y > maxHeight)
            verticalMovementInput = Mathf.Clamp(verticalMovementInput, -1, 0);
        else if (transform.position.y < minHeight)
            verticalMovementInput = Mathf.Clamp(verticalMovementInput, 0, 1);

        transform.Translate(0, verticalMovementInput * upDownSpeed*Time.deltaTime, 0);
    }

    public void UpPressed()
    {
        up = true;
        down = false;
        right = false;
        left = false;
        verticalMovementInput = 1;
        if (transform.position.y > maxHeight)
            verticalMovementInput = Mathf.Clamp(verticalMovementInput, -1, 0);
        else if (transform.position.y < minHeight)
            verticalMovementInput = Mathf.Clamp(verticalMovementInput, 0, 1);

        transform.Translate(0, verticalMovementInput * upDownSpeed * Time.deltaTime, 0);
    }

    public void DownPressed()
    {
        up = false;
        down = true;
        right = false;
        left = false;
        verticalMovementInput = -1;
        if (transform.position.y > maxHeight)
            verticalMovementInput = Mathf.Clamp(verticalMovementInput, -1, 0);
        else if (transform.position.y < minHeight)
            verticalMovementInput = Mathf.Clamp(verticalMovementInput, 0, 1);

        transform.Translate(0, verticalMovementInput * upDownSpeed * Time.deltaTime, 0);
    }

    public void RightPressed()
    {
        up = false;
        down = false;
        right = true;
        left = false;
        // Right gives an input of 1, which the minus sign turns into a negative yaw. That is the
        // same direction the Horizontal axis gives for a positive value.
        float HorizontalMovementInput = 1;
        transform.Rotate(0, -HorizontalMovementInput * rotateSpeed * Time.deltaTime, 0);
    }

    public void LeftPressed()
    {
        up = false;
        down = false;
        right = false;
        left = true;
        float HorizontalMovementInput = -1;
        transform.Rotate(0, -HorizontalMovementInput * rotateSpeed * Time.deltaTime, 0);
    }
    /// <summary>
    /// Call this when the button is released. Otherwise Update keeps repeating the last direction
    /// pressed.
    /// </summary>
    public void NothingPressed()
    {
        up = false;
        down = false;
        right = false;
        left = false;
    }
}
