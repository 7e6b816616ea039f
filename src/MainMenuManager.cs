/*
 * Drives the main menu. Panels slide horizontally with iTween between local x 0 (shown), -10 (off
 * to the left) and 10 (off to the right) as the player moves from main to skater, theme and skill
 * level, or into options and instructions. Options widgets are loaded from PlayerPrefs in Awake
 * and written back every frame in Update, which applies the sound setting live. A theme button
 * picks the scene index in _levelToLoad. The practice theme loads at once; the other themes wait
 * for a skill-level button, which stores a timer option and loads.
 */
using System.Collections;
using UnityEngine;


public class MainMenuManager : MonoBehaviour
{
	
	public GameObject panelMain;
	public GameObject panelOptions;
	public GameObject panelInstructions_mobile;
	public GameObject panelInstructions_Standalone;
	public GameObject panelTheme;
	public GameObject panelSkillLevel;
	public GameObject panelSkaterSelection;

    public UILabel panelTheme_lbl_loading;
    public UILabel paneSkillLevel_lbl_loading;
	
	
	/* Options panel items...
    */
	public UISlider panelOptions_MotionSlider;
	public UICheckbox panelOptions_AllSoundsCheckbox;
	public UICheckbox panelOptions_MotionControlsCheckbox;
	public UICheckbox panelOptions_DpadControlsCheckbox;
	public UICheckbox panelOptions_JoystickControlsCheckbox;
	
	
	/// <summary>
	/// Set by the first load request and never cleared, so repeated taps while a scene is loading
	/// do nothing.
	/// </summary>
	private bool _isloadingNextLevel;
    /// <summary>
    /// Scene index to load. Start sets it to 5, and a theme button then sets it to 3, 4, 5 or 6.
    /// </summary>
    private int _levelToLoad;

	
	private void Awake ()
	{
		
        // Must run before the first Update. Otherwise SetDataToPlayerPrefs would save the widgets'
        // scene defaults over the stored settings, and running in Awake rules that out.
        GetDataFromPlayerPrefs();
	}


    private IEnumerator Start ()
    {

        _levelToLoad = 5;
        _isloadingNextLevel = false;


        iTween.CameraFadeAdd ();
        // Fades the camera in from fully opaque over 1 s as the menu opens.
        iTween.CameraFadeFrom (1f, 1f);

        AdmobAd.Instance().LoadInterstitialAd();


        yield return new WaitForSeconds (0.7f);
    }








    private void DissableMobileControls()
    {

        // Moving the mobile controls to y 9999 takes them out of view rather than disabling them.
        GameObject.Find("_MobileControls").transform.position = new Vector3(0f, 9999f, 0f);
    }


	private void Update ()
	{
		
		// Runs every frame, so checkbox and slider changes are saved and take effect without a
		// confirm step.
		SetDataToPlayerPrefs();
	}

    private void GetDataFromPlayerPrefs()
    {

        // Check sounds...
        if (PlayerPrefs.GetInt("_kUseAllSounds") == 1)
        {
            panelOptions_AllSoundsCheckbox.isChecked = true;
        }
        else
        {
            panelOptions_AllSoundsCheckbox.isChecked = false;
        }



        // Check controls...
        if (PlayerPrefs.GetInt("_kControlsSetup") == 1)
        {

            // Only the checkbox matching the stored setup is set to checked here. 1 means motion,
            // 2 means D-pad, and any other value, including 0 for a missing key, checks the
            // joystick box.
            panelOptions_MotionControlsCheckbox.isChecked = true;

        }
        else if (PlayerPrefs.GetInt("_kControlsSetup") == 2)
        {

            panelOptions_DpadControlsCheckbox.isChecked = true;

        }
        else
        {

            panelOptions_JoystickControlsCheckbox.isChecked = true;
        }



        // GetFloat returns 0 for a missing key, and InitialPlayerPrefs seeds 1, so the slider
        // normally starts at 1.
        panelOptions_MotionSlider.sliderValue = PlayerPrefs.GetFloat("_kMotionSenstivity");
    }

	private void SetDataToPlayerPrefs()
	{
		
		PlayerPrefs.SetFloat("_kMotionSenstivity", panelOptions_MotionSlider.sliderValue);
		
		
		
		
		// For sounds...
		if(panelOptions_AllSoundsCheckbox.isChecked == true)
		{
			PlayerPrefs.SetInt("_kUseAllSounds", 1);
			// Besides saving the flag, sound is applied globally through AudioListener: volume 1
			// and unpaused when checked, volume 0 and paused otherwise.
			AudioListener.volume = 1f;
			AudioListener.pause = false;

		}
		else
		{
			PlayerPrefs.SetInt("_kUseAllSounds", 0);
			AudioListener.volume = 0f;
			AudioListener.pause = true;

		}
		
		
		
		
		// For controls...
		if(panelOptions_MotionControlsCheckbox.isChecked == true)
		{

			// The boxes are tested in order: motion, then D-pad, then the fallback. If more than
			// one is checked the earlier one wins, and with none checked the setup becomes 3.
			PlayerPrefs.SetInt("_kControlsSetup", 1);
			
		}
		else if(panelOptions_DpadControlsCheckbox.isChecked == true)
		{

			PlayerPrefs.SetInt("_kControlsSetup", 2);
			
		}
		else
		{

			PlayerPrefs.SetInt("_kControlsSetup", 3);
			
		}
		
	}
	
	
	
	
	
	/// <summary>
	/// Forward navigation: the current panel leaves to the left in 1.5 s while the next arrives
	/// from the right in 2 s, both with easeOutExpo.
	/// </summary>
	private void btnMainPanel_Play_Clicked()
	{

        iTween.MoveTo (panelMain, iTween.Hash ("x", -10, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelSkaterSelection, iTween.Hash ("x", 0, "delay", 0f,
                       "time", 2f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

    }

	
	
	
	private void btnMainPanel_Options_Clicked()
	{

        iTween.MoveTo (panelMain, iTween.Hash ("x", -10, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelOptions, iTween.Hash ("x", 0, "delay", 0f,
                       "time", 2f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));
	}
	
	
	
	
	
	private void btnMainPanel_Instructions_Clicked()
	{

        iTween.MoveTo (panelMain, iTween.Hash ("x", -10, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));
        

        iTween.MoveTo (panelInstructions_mobile, iTween.Hash ("x", 0, "delay", 0f,
                       "time", 2f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

		
	}
	
	
	
	
	private void btnMainPanel_Quit_Clicked()
	{
		
		Application.Quit();
	}
	
	
	
	
	
	/// <summary>
	/// Back navigation mirrors forward: the shown panel exits right to x 10 and the previous panel
	/// returns to x 0.
	/// </summary>
	private void btnOptionsPanel_Back_Clicked()
	{

        iTween.MoveTo (panelMain, iTween.Hash ("x", 0, "delay", 0f, "time", 2f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelOptions, iTween.Hash ("x", 10, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));
	}
	
	
	private void btnInstructionsPanel_Back_Clicked()
	{

        iTween.MoveTo (panelMain, iTween.Hash ("x", 0, "delay", 0f, "time", 2f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelInstructions_mobile, iTween.Hash ("x", 10, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));
		
	}






    private void btnSkaterPanel_Back_Clicked()
    {

        iTween.MoveTo (panelSkaterSelection, iTween.Hash ("x", 10, "delay", 0f,
                       "time", 2f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelMain, iTween.Hash ("x", 0, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

    }


    private void btnSkaterPanel_Skater1_Ronnie_Clicked()
    {

        // Each skater button stores its own index (1, 2 or 3) under _kSelectedCharacter, then
        // moves on to the theme panel.
        PlayerPrefs.SetInt("_kSelectedCharacter", 1);

        iTween.MoveTo (panelSkaterSelection, iTween.Hash ("x", -10, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelTheme, iTween.Hash ("x", 0, "delay", 0f,
                       "time", 2f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));
    }


    private void btnSkaterPanel_Skater2_Mike_Clicked()
    {

        PlayerPrefs.SetInt("_kSelectedCharacter", 2);

        iTween.MoveTo (panelSkaterSelection, iTween.Hash ("x", -10, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelTheme, iTween.Hash ("x", 0, "delay", 0f,
                       "time", 2f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));
    }


    private void btnSkaterPanel_Skater3_Jeni_Clicked()
    {

        PlayerPrefs.SetInt("_kSelectedCharacter", 3);

        iTween.MoveTo (panelSkaterSelection, iTween.Hash ("x", -10, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelTheme, iTween.Hash ("x", 0, "delay", 0f,
                       "time", 2f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));
    }





    private void btnSelectThemePanel_Back_Clicked()
    {

        iTween.MoveTo (panelTheme, iTween.Hash ("x", 10, "delay", 0f, "time", 2f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelSkaterSelection, iTween.Hash ("x", 0, "delay", 0f,
                       "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

    }



    private void btnSelectThemePanel_Theme1_Practice_Clicked()
    {

        // Practice skips the skill panel: it stores timer option 0 and loads scene 3 directly.
        _levelToLoad = 3;

        // _levelToLoad is assigned before the guard, but the scene is loaded only once.
        if ( !_isloadingNextLevel )
        {
            _isloadingNextLevel = true;

            PlayerPrefs.SetInt("_kTimerOption", 0);

            panelTheme_lbl_loading.enabled = true;

            Application.LoadLevel(_levelToLoad);
        }
    }



    private void btnSelectThemePanel_Theme2_SkatePark_Clicked()
    {

        // Only records scene 4. Loading waits for a skill-level button, which reads _levelToLoad.
        _levelToLoad = 4;

        iTween.MoveTo (panelTheme, iTween.Hash ("x", -10, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelSkillLevel, iTween.Hash ("x", 0, "delay", 0f,
                       "time", 2f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

    }


    private void btnSelectThemePanel_Theme3_CitySkating_Clicked()
    {

        _levelToLoad = 5;

        iTween.MoveTo (panelTheme, iTween.Hash ("x", -10, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelSkillLevel, iTween.Hash ("x", 0, "delay", 0f,
                       "time", 2f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

    }



    private void btnSelectThemePanel_Theme4_SkateArena_Clicked()
    {

        _levelToLoad = 6;

        iTween.MoveTo (panelTheme, iTween.Hash ("x", -10, "delay", 0f, "time", 1.5f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelSkillLevel, iTween.Hash ("x", 0, "delay", 0f,
                       "time", 2f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

    }







    private void btnSkillLevelPanel_Back_Clicked()
    {

        iTween.MoveTo (panelSkillLevel, iTween.Hash ("x", 10, "delay", 0f, "time", 2f,
                       "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

        iTween.MoveTo (panelTheme, iTween.Hash ("x", 0, "delay", 0f,
                       "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo, "space", Space.Self));

    }



    private void btnSkillLevelPanel_Level1_Beginner_Clicked()
    {

        if ( !_isloadingNextLevel )
        {
            _isloadingNextLevel = true;


            // Beginner stores timer option 3, intermediate 2 and pro 1. Each then loads the scene
            // the theme button chose.
            PlayerPrefs.SetInt("_kTimerOption", 3);

            paneSkillLevel_lbl_loading.enabled = true;

            Application.LoadLevel(_levelToLoad);
        }
    }



    private void btnSkillLevelPanel_Level2_Intermediate_Clicked()
    {

        if ( !_isloadingNextLevel )
        {
            _isloadingNextLevel = true;

            PlayerPrefs.SetInt("_kTimerOption", 2);

            paneSkillLevel_lbl_loading.enabled = true;

            Application.LoadLevel(_levelToLoad);
        }

    }



    private void btnSkillLevelPanel_Level3_ProSkater_Clicked()
    {

        if ( !_isloadingNextLevel )
        {
            _isloadingNextLevel = true;

            PlayerPrefs.SetInt("_kTimerOption", 1);

            paneSkillLevel_lbl_loading.enabled = true;

            Application.LoadLevel(_levelToLoad);
        }
    }
		
}
