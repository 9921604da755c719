using UnityEngine;

/// <summary>
/// The base hooks do nothing, and subclasses override the ones they need.
/// </summary>
public class InputMethod : MonoBehaviour
{
    /// <summary>
    /// Method called by InputManager when the player touches the touch field; override it in a derived script to handle the touch
    /// </summary>
    public virtual void OnPress(Hero player, bool isDown) { }
    public virtual void OnUpdate(Hero player) { }
}
