/*
 * Runs one in-game skating session. At scene start it places the chosen control layout and hides
 * the iPod widgets. During play it passes keyboard keys and on-screen button handlers to the
 * skater controller, and it drives pause, resume, quit and the end-of-round stats screen by
 * sliding panels with iTween. Item counts live in public static fields that other scripts can
 * increase, and Start zeroes them so a reloaded scene begins fresh. Each frame Update polls the
 * keys and, outside scene 3, watches ReverseTimer.timeOut to show the stats once and then disable
 * the skater controller.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{

	public SkaterControllerComplete obj_SkateController;
	
	public GameObject Go_Skater;
	
	public GameObject panelGameControls;
	
	public GameObject panelPauseMenu;

	public GameObject panelGameStats;

	public GameObject PanelGameAlert;
    /// <summary>
    /// Latches the first timed-out frame, so ShowGameStatsScreen runs once even though
    /// ReverseTimer.timeOut stays true on later frames.
    /// </summary>
    private bool _TimeFinished ;

    //Labels
    public UILabel txt_val_Score;
    public UILabel txt_val_Cap_Collected;
    public UILabel txt_val_Coins_Collected;
    public UILabel txt_val_Shoes_Collected;
    public UILabel txt_val_Tshirts_Collected;
    public UILabel txt_val_Googles_Collected;
    public UILabel txt_val_Skateboard_Collected;
    public UILabel txt_val_TotalItems_Collected;

    public UILabel lbl_songTitle;

    // Checkbox 
    public UICheckbox panelPauseMenu_iPodCheckbox;
	
	
    // For Media Controller (iPod Music)...
    private bool canDisplayCurrentMediaPlayerTrack;

    //Jump -------------------------------

    private float jumpHeight;
    private float inAirDuration ;

    //Dpad controls
    private int _currentLevel;

    /// <summary>
    /// D-pad steering state: while a direction is held, lerpAmt climbs from 0 toward 1 and eases
    /// steerLR from minVal toward maxVal. Releasing either direction resets both to 0.
    /// </summary>
    private float steerLR ;
    private float lerpAmt ;
    private float timeToMove ;
    private float minVal ;
    private float maxVal ;

    private bool _isDpad_left_pressed ;
    private bool _isDpad_right_pressed ;
    private bool _isPaused ;


    /// <summary>
    /// These are static so other scripts can increase them without a reference. Statics survive
    /// Application.LoadLevel, which is why Start resets them.
    /// </summary>
    public static int total_collection_cap = 0;
    public static int total_collection_coins = 0;
    public static int total_collection_shoes = 0;
    public static int total_collection_tshirts = 0;
    public static int total_collection_googles = 0;
    public static int total_collection_skateboard = 0;
    private int _total_itemsCollected = 0;
    private int _total_points = 0;

    private void Awake()
    {

        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset flag counts as mobile
        // controls off. The iPod widgets stay in place only when mobile controls are on and the
        // player is not Android. Moving them to y 1000 only takes them out of view.
        if ( PlayerPrefs.GetInt("_kUseMobileControls") == 0 )
        {

            GameObject.Find("_iPodStuff").transform.position = new Vector3(0f, 1000f, 0f);
            GameObject.Find("Checkbox_UseiPod").transform.position = new Vector3(0f, 1000f, 0f);

        }
        else if ( PlayerPrefs.GetInt("_kIsPlayerAndroid") == 1 )
        {

            GameObject.Find("_iPodStuff").transform.position = new Vector3(0f, 1000f, 0f);
            GameObject.Find("Checkbox_UseiPod").transform.position = new Vector3(0f, 1000f, 0f);

        }

        // For controls setup...
        if ( PlayerPrefs.GetInt("_kControlsSetup") == 1 )
        {

            GameObject.Find("_Controls_Set1").transform.localPosition = Vector3.zero;

        }
        else if ( PlayerPrefs.GetInt("_kControlsSetup") == 2 )
        {

            GameObject.Find("_Controls_Set2").transform.localPosition = Vector3.zero;

        }
        else
        {

            // Any value other than 1 or 2 selects layout 3, including the 0 that a missing key
            // returns. This is the only layout whose rotation joystick this class changes; here
            // its offset is set to zero.
            GameObject.Find("_Controls_Set3").transform.localPosition = Vector3.zero;
            GameObject.Find("RotationJoystick").GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(0f, 0f);

        }

        // Cached once because Update compares it every frame to skip the timer check in scene 3,
        // the scene that the Practice theme button in MainMenuManager loads.
        _currentLevel = Application.loadedLevel;

        steerLR = 0f;
        // lerpAmt takes 0.15 s to go from 0 to 1 if a held D-pad handler fires once per frame.
        // minVal and maxVal bound the eased steering magnitude.
        timeToMove = 0.15f;
        lerpAmt = 0f;
        minVal = 0.1f;
        maxVal = 1f;
        
        _isDpad_left_pressed = false;
        _isDpad_right_pressed = false;
    }



    private void Start()
    {
        total_collection_cap = 0;
        total_collection_coins = 0;
        total_collection_shoes = 0;
        total_collection_tshirts = 0;
        total_collection_googles = 0;
        total_collection_skateboard = 0;
        Collectible.score = 0;
        _total_itemsCollected = 0;
        _total_points = 0;
    }

    private void Update()
    {

        ProcessMacControls();

        // Check Game Time running | if game time out the show the Game Stats screen...
        if ( _currentLevel != 3)
        {

            // This check must come before the latch below. If _TimeFinished were set first, the
            // stats screen would never appear.
            if ( ReverseTimer.timeOut == true && _TimeFinished == false )
            {

                ShowGameStatsScreen();

            }


            if ( ReverseTimer.timeOut == true )
            {

                _TimeFinished = true;
                // Runs on every timed-out frame, so the skater controller stays disabled after the
                // round ends.
                Go_Skater.GetComponent<SkaterControllerComplete>().enabled = false;
            }




        }



    }

    /// <summary>
    /// Keyboard bindings for desktop play; Update calls it every frame.
    /// </summary>
    private void ProcessMacControls()
    {

        // The C key and the camera button both send ChangeCamera to the object named Cameralocker.
        if(Input.GetKeyDown(KeyCode.C))
        {

            // Change camera...
            GameObject.Find("Cameralocker").SendMessage("ChangeCamera");

        }

        if(Input.GetKeyDown(KeyCode.Space))
		{

			// Peddle...
            obj_SkateController.Pedal();

		}

        if(Input.GetKeyDown(KeyCode.Alpha1))
        {

            // Ollie...
            obj_SkateController.Ollie();

        }

        if(Input.GetKeyDown(KeyCode.Alpha2))
        {

            // Kick flip...
            obj_SkateController.Kickflip();

        }

		// LeftShift starts Jump by name. A press while airborne ends at once, because Jump first
		// checks isGrounded.
		if(Input.GetKeyDown(KeyCode.LeftShift))
		{

			// Jump...
            StartCoroutine("Jump");

		}

	}


    /// <summary>
    /// Height and airtime come from the first speed threshold met. For example, speed 9 fails the
    /// 12 and 10 tests and takes the 8 branch, which raises the skater 5 units over 1 s through
    /// iTween.MoveAdd. Camera height-following stays off until the fixed 1 s wait ends. Below 1.2
    /// no tween runs and following is restored at once. Callers start it with
    /// StartCoroutine("Jump"), so the string must match this name.
    /// </summary>
    private IEnumerator Jump()
    {

        // Return if not grounded...
        if (!obj_SkateController.character.isGrounded)
            yield break;


        // Turned off before the speed branches. Both the tween path and the slow path turn it back
        // on.
        CameraLocker.obj_CameraLocker.followHeight = false;

        if (obj_SkateController.speed >= 12f)
        {
            jumpHeight = 5.5f;
            inAirDuration = 1.0f;
        }
        else if (obj_SkateController.speed >= 10f)
        {
            jumpHeight = 5.1f;
            inAirDuration = 1.1f;
        }
        else if (obj_SkateController.speed >= 8f)
        {
            jumpHeight = 5f;
            inAirDuration = 1f;
        }
        else if (obj_SkateController.speed >= 5f)
        {
            jumpHeight = 3.8f;
            inAirDuration = 1f;
        }
        else if (obj_SkateController.speed >= 3f)
        {
            jumpHeight = 2.9f;
            inAirDuration = 1f;
        }
        else if (obj_SkateController.speed >= 1.2)
        {
            jumpHeight = 2.5f;
            inAirDuration = 1f;
        }
        else if (obj_SkateController.speed < 1.2)
        {
            jumpHeight = 0f;
            inAirDuration = 0f;

            CameraLocker.obj_CameraLocker.followHeight = true;
        }


        if (inAirDuration != 0f)
        {

            iTween.MoveAdd(Go_Skater, new Vector3(0f, jumpHeight, 0f), inAirDuration);

            // The wait is 1.0 s even in the 1.1 s branch, so following resumes slightly before
            // that tween finishes.
            yield return new WaitForSeconds(1.0f);

            CameraLockerEnableFollowHeight();


        }
    }



    private void CameraLockerEnableFollowHeight()
    {
        CameraLocker.obj_CameraLocker.followHeight = true;
    }




	/// <summary>
	/// The timescale is frozen only after the 0.6 s wait, because these 0.4 s tweens run on scaled
	/// time and would stop midway if time were frozen first; a Resume or Quit during the wait cancels it.
	/// </summary>
	private IEnumerator btnGameControlsPanel_Pause_Clicked()
	{

        // Controls slide down to local y -4 and the pause menu moves to y 0; Resume reverses both
        // moves.
        iTween.MoveTo(panelGameControls, iTween.Hash("y", -4, "delay", 0f, "time",
                      0.4f, "easetype", iTween.EaseType.linear, "space", Space.Self));

        iTween.MoveTo(panelPauseMenu, iTween.Hash("y", 0, "delay", 0f, "time",
                      0.4f, "easetype", iTween.EaseType.linear, "space", Space.Self));



        // For setup 3 only...
        if (PlayerPrefs.GetInt("_kControlsSetup") == 3)
        {

            // Resume turns the rotation joystick back on under the same setup-3 check.
            GameObject.Find("RotationJoystick").GetComponent<EasyJoystick>().isActivated = false;
        }
        
        _isPaused = true;
        yield return new WaitForSeconds(0.6f);

        if (_isPaused)
            Time.timeScale = 0f;



	}


    private void btnGameControlsPanel_Camera_Clicked()
    {

        GameObject.Find("Cameralocker").SendMessage("ChangeCamera");
    }


    private void btnGameControlsPanel_Padel_Clicked()
    {

        obj_SkateController.Pedal();
    }


    private void btnGameControlsPanel_Jump_Clicked()
    {


        StartCoroutine("Jump");

    }


    private void btnGameControlsPanel_Ollie_Clicked()
    {

        obj_SkateController.Ollie();
    }


    private void btnGameControlsPanel_OllieFlip_Clicked()
    {

        obj_SkateController.Kickflip();
    }
    
    
    /// <summary>
    /// Several D-pad buttons repeat the panel actions: A kickflip, B jump, C ollie, D pedal.
    /// Select1, Select2 and up/down also map to jump and pedal.
    /// </summary>
    private void btnDpadControls_A_Pressed()
    {

        obj_SkateController.Kickflip();
    }


    private void btnDpadControls_B_Pressed()
    {

        StartCoroutine("Jump");
    }


    private void btnDpadControls_C_Pressed()
    {

        obj_SkateController.Ollie();
    }


    private void btnDpadControls_D_Pressed()
    {

        obj_SkateController.Pedal();
    }


    private void btnDpadControls_Select1_Pressed()
    {

        StartCoroutine("Jump");
    }


    private void btnDpadControls_Select2_Pressed()
    {

        obj_SkateController.Pedal();
    }


    private void btnDpadControls_DPad_up_Pressed()
    {

        StartCoroutine("Jump");
    }


    private void btnDpadControls_DPad_down_Pressed()
    {

        obj_SkateController.Pedal();
    }


    private void btnDpadControls_DPad_left_Pressed()
    {

        _isDpad_left_pressed = true;

        Debug.Log("Left Pressed");

        if (steerLR <= 1)
        {

            if (lerpAmt <= 1)
            {

                // Each call advances the ease. At 60 fps deltaTime is about 0.0167, so lerpAmt
                // gains 0.111 and Lerp(0.1, 1, 0.111) gives 0.2. That is negated for left and
                // scaled by 0.0167 × 50 to about -0.167. After about nine calls lerpAmt passes 1
                // and Lerp clamps, which caps the value near -0.833 at that frame rate.
                lerpAmt += Time.deltaTime / timeToMove;
            }

            steerLR = Mathf.Lerp(minVal, maxVal, lerpAmt);

            steerLR = - steerLR;
            steerLR = steerLR * Time.deltaTime * 50f;

            obj_SkateController.Dpad_SteerLR_Value = steerLR;

        }
    }


    private void btnDpadControls_DPad_right_Pressed()
    {

        _isDpad_right_pressed = true;

        Debug.Log("Right Pressed");

        if (steerLR <= 1)
        {

            if (lerpAmt <= 1)
            {

                lerpAmt += Time.deltaTime / timeToMove;
            }

            steerLR = Mathf.Lerp(minVal, maxVal, lerpAmt);

            // Same easing without the negation, so right steering is positive. The steerLR <= 1
            // guard reads this scaled value, for example 0.833 at 60 fps.
            steerLR = steerLR * Time.deltaTime * 50f;

            obj_SkateController.Dpad_SteerLR_Value = steerLR;

        }
    }


    private void btnDpadControls_DPad_left_released()
    {

        _isDpad_left_pressed = false;

        Debug.Log("Left Released");

        // Zeroing lerpAmt makes the next press restart the ease from minVal. The value handed to
        // the controller is zeroed as well.
        steerLR = 0f;
        lerpAmt = 0f;

        obj_SkateController.Dpad_SteerLR_Value = 0f;
    }


    private void btnDpadControls_DPad_right_released()
    {

        _isDpad_right_pressed = false;

        Debug.Log("right Released");

        steerLR = 0f;
        lerpAmt = 0f;

        obj_SkateController.Dpad_SteerLR_Value = 0f;
    }

	
	private void btnPauseMenuPanel_Resume_Clicked()
	{

        _isPaused = false;
        // timeScale is restored here. The tweens run on unscaled time and take 0.8 s to move the
        // pause menu to y 4 and the controls back to y 0.
        Time.timeScale = 1f;

        iTween.MoveTo(panelPauseMenu, iTween.Hash("y", 4, "time", 0.8f,
                        "ignoretimescale", true, "easetype", iTween.EaseType.linear,
                      "space", Space.Self));

        iTween.MoveTo(panelGameControls, iTween.Hash("y", 0, "time", 0.8f,
                        "ignoretimescale", true, "easetype", iTween.EaseType.linear,
                      "space", Space.Self));



        // For setup 3 only...
        if (PlayerPrefs.GetInt("_kControlsSetup") == 3)
        {

            GameObject.Find("RotationJoystick").GetComponent<EasyJoystick>().isActivated = true;
        }
        
	}
	
	
	private IEnumerator btnPauseMenuPanel_Quit_Clicked()
	{


        AdmobAd.Instance().LoadInterstitialAd();

        _isPaused = false;
        // Reset before the tween, the camera fade and WaitForSeconds, which all use scaled time.
        // If time were still frozen from the pause, the scene change would never happen.
        Time.timeScale = 1f;


        if (PlayerPrefs.GetInt("_kControlsSetup") == 3)
        {
            // In setup 3 the rotation joystick is pushed 1000 units to the left before the scene
            // is left.
            GameObject.Find("RotationJoystick").GetComponent<EasyJoystick>().JoystickPositionOffset = new Vector2(-1000f, 0f);
        }


        iTween.MoveTo(panelPauseMenu, iTween.Hash("y", 4, "time", 1f,
                      "easetype", iTween.EaseType.easeInOutBack, "space", Space.Self));

        iTween.CameraFadeAdd();
        iTween.CameraFadeTo (1f,  1f);
        
        // The 0.8 s wait lets most of the 1 s fade to opaque play before scene index 2 loads.
        yield return new WaitForSeconds(0.8f);
        
        Application.LoadLevel(2);

	}


    private void ShowGameStatsScreen()
    {

        AdmobAd.Instance().LoadInterstitialAd();

        // Labels are filled before any panel moves, so the stats panel already shows the numbers
        // when it arrives.
        Calculate_Final_Scores();
        // The panels are staggered by delay: controls leave over 0–0.4 s, the alert slides in at
        // 0.5–0.9 s and out at 1.8–2.2 s, and the stats panel arrives at 2.6–3.0 s.
        iTween.MoveTo(panelGameControls, iTween.Hash("y", 4, "delay", 0f, "time", 0.4f,
                                                    "easetype", iTween.EaseType.linear, "space", Space.Self));


        // Show Alert "Game Over"...
        iTween.MoveTo(PanelGameAlert, iTween.Hash("x", 0, "delay", 0.5f, "time", 0.4f,
                                                    "easetype", iTween.EaseType.linear, "space", Space.Self));

        // Hide the Game Alert presented...
        iTween.MoveTo(PanelGameAlert, iTween.Hash("x", -4, "delay", 1.8f, "time", 0.4f,
                                                  "easetype", iTween.EaseType.linear, "space", Space.Self));


        // Show Game Stats...
        iTween.MoveTo(panelGameStats, iTween.Hash("y", 0, "delay", 2.6f, "time", 0.4f,
                                                  "easetype", iTween.EaseType.linear, "space", Space.Self));
    }



    private void btnGameStatsPanel_Exit_Clicked()
    {

        AdmobAd.Instance().LoadInterstitialAd();

        // Goes to the same scene index 2 as Quit from the pause menu, but without the fade.
        Application.LoadLevel(2);
    }


    private void btnGameStatsPanel_Replay_Clicked()
    {

        // Reloading the same scene runs Start again, which zeroes the static counters carried over
        // from this round.
        Application.LoadLevel(Application.loadedLevel);
    }


    private void Calculate_Final_Scores()
    {

        _total_points = Collectible.score;

        // The item total adds up the six static counters; for example, 2 caps, 10 coins and 1 shoe
        // give 13. The score label instead shows Collectible.score.
        _total_itemsCollected = total_collection_cap + total_collection_coins + total_collection_shoes + total_collection_tshirts + total_collection_googles + total_collection_skateboard;

        txt_val_Cap_Collected.text = total_collection_cap.ToString();
        txt_val_Coins_Collected.text = total_collection_coins.ToString();
        txt_val_Shoes_Collected.text = total_collection_shoes.ToString();
        txt_val_Tshirts_Collected.text = total_collection_tshirts.ToString();
        txt_val_Googles_Collected.text = total_collection_googles.ToString();
        txt_val_Skateboard_Collected.text = total_collection_skateboard.ToString();
        txt_val_TotalItems_Collected.text = _total_itemsCollected.ToString();

        txt_val_Score.text = _total_points.ToString();
    }
}
