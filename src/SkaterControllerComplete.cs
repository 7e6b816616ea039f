using UnityEngine;

/// <summary>
/// Rides the skater: pedalling builds speed that rolling friction takes away, an ollie or kickflip
/// hops it off the ground, and the joystick, D-pad and (with motion controls) tilt turn its heading.
/// </summary>
public class SkaterControllerComplete : MonoBehaviour
{

    public CharacterController character;

    public Transform board;

    public float speed;

    // Set by MyJoystickEventListener and by GameManager's D-pad buttons...
    public float JoyStick_SteerLR_Value;
    public float Dpad_SteerLR_Value;

    // The top speed is above the fastest row (12) of GameManager's jump table.
    public float topSpeed = 14f;
    public float pedalPush = 3f;
    public float friction = 0.5f;
    public float ollieSpeed = 6f;
    public float gravity = 20f;
    public float turnSpeed = 90f;

    private float _verticalSpeed;
    private float _lastHeight;

    private bool _isFlipping;
    private float _flipAngle;

    private bool _useMotionControls;
    private float _motionSensitivity;

    private void Awake()
    {

        character = GetComponent<CharacterController>();
    }

    private void Start()
    {

        // Control set 1 steers by tilt, scaled by the sensitivity the options panel saved.
        _useMotionControls = PlayerPrefs.GetInt("_kControlsSetup") == 1;
        _motionSensitivity = PlayerPrefs.GetFloat("_kMotionSenstivity");

        _lastHeight = transform.position.y;
    }

    public void Pedal()
    {

        speed += pedalPush;

        if (speed > topSpeed)
            speed = topSpeed;
    }

    public void Ollie()
    {

        if (character.isGrounded)
        {
            _verticalSpeed = ollieSpeed;
        }
    }

    public void Kickflip()
    {

        if (character.isGrounded)
        {
            _verticalSpeed = ollieSpeed;
            _isFlipping = true;
        }
    }

    private void Update()
    {

        float steer = JoyStick_SteerLR_Value + Dpad_SteerLR_Value;

        if (_useMotionControls)
        {
            steer += Input.acceleration.x * _motionSensitivity;
        }

        transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y + steer * turnSpeed * Time.deltaTime, 0f);


        speed -= friction * Time.deltaTime;

        if (speed < 0f)
            speed = 0f;


        // A rise since the last frame is GameManager's jump tween carrying the skater, so it does not
        // fall while carried; otherwise gravity acts whenever it is off the ground.
        if (transform.position.y > _lastHeight || (character.isGrounded && _verticalSpeed < 0f))
        {
            _verticalSpeed = 0f;
        }
        else if (!character.isGrounded)
        {
            _verticalSpeed -= gravity * Time.deltaTime;
        }

        Vector3 motion = transform.forward * speed;
        motion.y = _verticalSpeed;

        character.Move(motion * Time.deltaTime);

        _lastHeight = transform.position.y;


        // The kickflip turns the board once round its long axis over the hop's time in the air.
        if (_isFlipping)
        {
            _flipAngle += 360f * gravity / (2f * ollieSpeed) * Time.deltaTime;

            if (_flipAngle >= 360f)
            {
                _flipAngle = 0f;
                _isFlipping = false;
            }
        }

        if (board)
        {
            board.position = transform.position;
            board.rotation = transform.rotation * Quaternion.Euler(0f, 0f, _flipAngle);
        }
    }
}
