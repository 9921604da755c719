using UnityEngine;

public class Keyboard : InputMethod
{
    static readonly KeyCode[] movementKeys = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D };

    bool moving;

    /// <summary>
    /// Angles are 0 up, 180 down, -90 left and 90 right, at full speed and with no camera offset.
    /// Each held key makes its own call in this order, so no diagonal angle is ever sent.
    /// </summary>
    public override void OnUpdate(Hero player)
    {
        // While paused, over or blocked, held keys count as released, as presses do in InputManager.
        if (GameManager.Instance.paused || GameManager.Instance.gameOver || GameManager.Instance.blockControls)
        {
            if (moving)
            {
                player.SetControlEnabled(0, false);
            }
            moving = false;
            return;
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            player.SetControlDirection(0, 0, 1.0f);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            player.SetControlDirection(0, 180.0f, 1.0f);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            player.SetControlDirection(0, -90.0f, 1.0f);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            player.SetControlDirection(0, 90.0f, 1.0f);
        }
        if (Input.GetKey(KeyCode.W))
        {
            player.SetControlDirection(0, 0, 1.0f);
        }
        if (Input.GetKey(KeyCode.S))
        {
            player.SetControlDirection(0, 180.0f, 1.0f);
        }
        if (Input.GetKey(KeyCode.A))
        {
            player.SetControlDirection(0, -90.0f, 1.0f);
        }
        if (Input.GetKey(KeyCode.D))
        {
            player.SetControlDirection(0, 90.0f, 1.0f);
        }
        // On the frame the last movement key is released the hero stops, as when the move stick is let go.
        bool wasMoving = moving;
        moving = System.Array.Exists(movementKeys, Input.GetKey);
        if (wasMoving && !moving)
        {
            player.SetControlEnabled(0, false);
        }
    }
}
