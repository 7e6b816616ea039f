/*
 * Each frame, copies the x axis of the EasyJoystick on this object (cached in Awake) into the
 * skater controller's joystick steering value.
 */
using UnityEngine;

public class MyJoystickEventListener : MonoBehaviour {

    // Components...
    private EasyJoystick _RotationJoystick;
    public SkaterControllerComplete obj_SkateController;


	
	private void  Awake ()
	{
        _RotationJoystick = GetComponent<EasyJoystick>();
	}
	

	private void Update ()
	{

        obj_SkateController.JoyStick_SteerLR_Value = _RotationJoystick.JoystickAxis.x;

	}

}
