// Stand-in for EasyTouch's EasyJoystick: the axis the host's touch moves, its screen offset and
// its on/off switch; nothing is drawn.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    Vector2 _axis;

    public bool isActivated = true;

    public Vector2 JoystickPositionOffset;

    /// <summary>Kept at zero while the joystick is not activated.</summary>
    public Vector2 JoystickAxis
    {
        get => isActivated ? _axis : new Vector2(0f, 0f);
        internal set => _axis = value;
    }
}
