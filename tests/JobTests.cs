/*
 * Drives the game through the host's text commands and checks the results in player prefs, object
 * positions, labels, static counters and the captured log, with one job per test. Each test begins
 * from the Linux player that the base class starts. A test that needs another platform calls
 * Host.Start again before its commands. Commands run in the order given, so a tap before a wait
 * lands before those frames pass. Where a panel slides, positions are compared to three decimals.
 */
using UnityEngine;
using Xunit;

/// <summary>One short test for each job of the game, through the example's levels.</summary>
public class JobTests : Play
{
    [Fact]
    public void Boot_sets_platform_flags_plays_the_movie_and_loads_the_check()
    {
        // Play's constructor has already started a Linux player, and the log captured from it
        // counts toward Reports here as well.
        Host.Start(RuntimePlatform.Android);
        Run("wait 0.5");

        Assert.Equal(1, PlayerPrefs.GetInt("_kUseMobileControls"));
        Assert.Equal(1, PlayerPrefs.GetInt("_kIsPlayerAndroid"));
        Assert.False(Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown || Screen.autorotateToLandscapeLeft || Screen.autorotateToLandscapeRight);
        // Reports counts occurrences in the whole captured output, so this requires exactly one
        // movie report across both starts.
        Assert.Equal(1, Reports("sulaba_advert1.mp4"));
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, Reports("interstitial requested"));
    }

    [Fact]
    public void Refused_integrity_check_pauses_audio_and_slides_in_the_alert()
    {
        Run("load 1", "wait 3");
        Assert.False(AudioListener.pause);

        Run("wait 2");

        Assert.True(AudioListener.pause);
        Assert.Equal(0f, At("GenuineAlert").y, 3);
        // The refusal pauses audio and shows the alert, but the level stays loaded.
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void First_launch_sets_defaults_and_clones_the_chosen_ad_prefabs_on_iPhone()
    {
        Host.Start(RuntimePlatform.IPhonePlayer);
        Run("load 1", "wait 0.2");

        // Each of these values was absent before the level loaded, so every one of them is a
        // default the first launch wrote.
        Assert.Equal(1f, PlayerPrefs.GetFloat("_kMotionSenstivity"));
        Assert.Equal(1, PlayerPrefs.GetInt("_kUseAllSounds"));
        Assert.Equal(1, PlayerPrefs.GetInt("_kControlsSetup"));
        Assert.Equal(3, PlayerPrefs.GetInt("_kSelectedCharacter"));
        Assert.True(PlayerPrefs.HasKey("_kiAdIsVisible") && PlayerPrefs.HasKey("_kAdmobIphoneIsVisible"));
        Assert.True(GameObject.Find("iAdBanner(Clone)"));
        Assert.True(GameObject.Find("AdmobBanner(Clone)"));
    }

    [Fact]
    public void Menu_buttons_slide_the_panels_and_back()
    {
        // The 2.1 seconds of waiting covers the whole slide. An outgoing panel ends at x -10 when
        // Play opens a panel, and at x 10 when Back returns from one.
        Run("load 2", "tap MainMenuManager btnMainPanel_Play_Clicked", "wait 2.1");
        Assert.Equal(-10f, At("Panel_Main").x, 3);
        Assert.Equal(0f, At("Panel_SkaterSelection").x, 3);

        Run("tap MainMenuManager btnSkaterPanel_Back_Clicked", "tap MainMenuManager btnMainPanel_Options_Clicked", "wait 2.1");
        Assert.Equal(10f, At("Panel_SkaterSelection").x, 3);
        Assert.Equal(0f, At("Panel_Options").x, 3);

        Run("tap MainMenuManager btnOptionsPanel_Back_Clicked", "tap MainMenuManager btnMainPanel_Instructions_Clicked", "wait 2.1");
        Assert.Equal(10f, At("Panel_Options").x, 3);
        Assert.Equal(0f, At("Panel_Instructions_Mobile").x, 3);

        Run("tap MainMenuManager btnInstructionsPanel_Back_Clicked", "wait 2.1");
        Assert.Equal(10f, At("Panel_Instructions_Mobile").x, 3);
        Assert.Equal(0f, At("Panel_Main").x, 3);
    }

    [Fact]
    public void Options_are_saved_every_frame_and_shown_again_on_the_next_menu_load()
    {
        // The pref is written before the load, so the checkbox state shown below comes from the
        // saved value.
        Run("pref _kUseAllSounds 1", "load 2", "wait 0.1");
        Assert.True(Get<UICheckbox>("Checkbox_AllSounds").isChecked);
        Assert.False(AudioListener.pause);

        // All three inputs land in one step. The wait of 0.1 seconds then gives the per-frame save
        // a chance to run before the prefs are read.
        Run("tap Checkbox_AllSounds OnClick", "tap Checkbox_Dpad OnClick", "slide Slider_Motion 0.4", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("_kUseAllSounds"));
        Assert.True(AudioListener.pause);
        Assert.Equal(0f, AudioListener.volume);
        // Ticking the Dpad box stores control set 2. On the next load, the joystick box in the
        // same radio group shows as unchecked.
        Assert.Equal(2, PlayerPrefs.GetInt("_kControlsSetup"));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("_kMotionSenstivity"));

        Run("load 2", "wait 0.1");
        Assert.False(Get<UICheckbox>("Checkbox_AllSounds").isChecked);
        Assert.True(Get<UICheckbox>("Checkbox_Dpad").isChecked);
        Assert.False(Get<UICheckbox>("Checkbox_Joystick").isChecked);
        Assert.Equal(0.4f, Get<UISlider>("Slider_Motion").sliderValue);
    }

    [Fact]
    public void Skater_choice_is_saved_and_the_venue_panel_slides_in()
    {
        // The skater button both saves character 1 and slides in the venue panel.
        Run("load 2", "tap MainMenuManager btnSkaterPanel_Skater1_Ronnie_Clicked", "wait 2.1");

        Assert.Equal(1, PlayerPrefs.GetInt("_kSelectedCharacter"));
        Assert.Equal(0f, At("Panel_Theme").x, 3);
    }

    [Fact]
    public void Venue_and_skill_load_the_venue_with_its_timer_option_once()
    {
        // Both skill buttons are tapped before any frame passes. The loading label is enabled at
        // once, and the level change follows within 0.1 seconds.
        Run("load 2", "wait 0.1", "tap MainMenuManager btnSelectThemePanel_Theme2_SkatePark_Clicked",
            "tap MainMenuManager btnSkillLevelPanel_Level1_Beginner_Clicked", "tap MainMenuManager btnSkillLevelPanel_Level3_ProSkater_Clicked");
        Assert.True(Get<UILabel>("lbl_loading_SkillLevel").enabled);

        Run("wait 0.1");

        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(3, PlayerPrefs.GetInt("_kTimerOption"));
    }

    [Fact]
    public void Menu_quit_quits()
    {
        Run("load 2", "tap MainMenuManager btnMainPanel_Quit_Clicked");

        Assert.Equal(1, Reports("Application.Quit"));
    }

    [Fact]
    public void Match_shows_the_saved_control_set_and_moves_the_iPod_widgets_away_on_desktop()
    {
        // No wait follows the load, so the control sets and the desktop offsets are placed during
        // the load itself. Set 2 is at y 0, the other sets at y -10, and the iPod widgets are
        // moved to y 1000.
        Run("pref _kControlsSetup 2", "load 4");

        Assert.Equal(0f, At("_Controls_Set2").y);
        Assert.Equal(-10f, At("_Controls_Set1").y);
        Assert.Equal(-10f, At("_Controls_Set3").y);
        Assert.Equal(1000f, At("_iPodStuff").y);
        Assert.Equal(1000f, At("Checkbox_UseiPod").y);
    }

    [Fact]
    public void Timer_counts_down_from_the_chosen_minutes()
    {
        // Option 2 gives two minutes, so 0.1 seconds in, the label reads 01:59, and one second
        // later it reads 01:58.
        Run("pref _kTimerOption 2", "load 4", "wait 0.1");
        Assert.StartsWith("Timer:  01:59:", Get<UILabel>("Timer").text);

        Run("wait 1");
        Assert.StartsWith("Timer:  01:58:", Get<UILabel>("Timer").text);
    }

    [Fact]
    public void Time_out_fills_the_stats_slides_in_alert_and_stats_and_stops_the_skater()
    {
        Run("pref _kTimerOption 1", "load 4", "wait 0.1");
        // Three pedal taps give the skater enough speed to collect items during the one-minute
        // match chosen by option 1.
        Run("tap GameManager btnGameControlsPanel_Padel_Clicked", "tap GameManager btnGameControlsPanel_Padel_Clicked", "tap GameManager btnGameControlsPanel_Padel_Clicked");
        // 61.5 seconds is just past the minute. The alert has slid in by then, and 2.6 seconds
        // later it has moved on to x -4 as the stats arrive.
        Run("wait 61.5");
        Assert.Equal(0f, At("Panel_GameAlert").x, 3);

        Run("wait 2.6");
        Assert.Equal(-4f, At("Panel_GameAlert").x, 3);
        Assert.Equal(0f, At("Panel_GameStats").y, 3);
        Assert.Equal(4f, At("Panel_GameControls").y, 3);
        // With one cap and one skateboard among 6 items, the score is 160.
        Assert.Equal("160", Get<UILabel>("lbl_Score").text);
        Assert.Equal("1", Get<UILabel>("lbl_Caps").text);
        Assert.Equal("1", Get<UILabel>("lbl_Skateboards").text);
        Assert.Equal("6", Get<UILabel>("lbl_TotalItems").text);

        var stopped = At("Skater");
        // After the time-out, pedalling no longer moves the skater forward.
        Run("tap GameManager btnGameControlsPanel_Padel_Clicked", "wait 1");
        Assert.Equal(stopped.z, At("Skater").z);
    }

    [Fact]
    public void Riding_into_an_item_scores_it_counts_it_and_removes_it()
    {
        // After two pedals and 1.5 seconds, the skater has reached the first coin but not the
        // first cap. One coin gives a score of 10.
        Run("load 4", "wait 0.1", "tap GameManager btnGameControlsPanel_Padel_Clicked", "tap GameManager btnGameControlsPanel_Padel_Clicked", "wait 1.5");

        Assert.False(GameObject.Find("Coins1"));
        Assert.True(GameObject.Find("Cap1"));
        Assert.Equal(10, Collectible.score);
        Assert.Equal(1, GameManager.total_collection_coins);
        Assert.Equal(0, GameManager.total_collection_cap);
    }

    [Fact]
    public void Pedal_speeds_up_friction_slows_and_hops_only_leave_the_ground()
    {
        Run("load 4", "wait 0.1", "tap GameManager btnGameControlsPanel_Padel_Clicked");
        // One tap gives a speed of 3. Friction takes it to about 2.5 after one second, which shows
        // as a loss of roughly 0.5 per second.
        Assert.Equal(3f, Skater.speed, 3);
        Run("wait 1");
        Assert.Equal(2.5f, Skater.speed, 2);
        Assert.True(At("Skater").z > 2f);

        // An ollie in the air does not hop again: the first hop lands after 0.6 s.
        Run("tap GameManager btnGameControlsPanel_Ollie_Clicked", "wait 0.25");
        Assert.True(At("Skater").y > 0.5f);
        // The second tap comes 0.25 seconds into the hop. The wait of 0.4 seconds ends at 0.65
        // seconds, past the landing, and the skater is grounded there with the board level. So the
        // second tap started no new hop.
        Run("tap GameManager btnGameControlsPanel_Ollie_Clicked", "wait 0.4");
        Assert.Equal(0f, At("Skater").y);
        Assert.Equal(0f, Get<Transform>("Skateboard").eulerAngles.z, 3);

        Run("tap GameManager btnGameControlsPanel_OllieFlip_Clicked", "wait 0.3");
        // At 0.3 seconds the board is partway through its turn. An angle between 90 and 270 means
        // it is upside down or nearly so.
        Assert.InRange(Get<Transform>("Skateboard").eulerAngles.z, 90f, 270f);
        Run("wait 0.4");
        Assert.Equal(0f, At("Skater").y);
        Assert.Equal(0f, Get<Transform>("Skateboard").eulerAngles.z, 3);
    }

    [Fact]
    public void Jump_lifts_by_the_speed_table_with_camera_height_following_off_in_the_air()
    {
        Run("load 4", "wait 0.1");
        // The speed is set directly, so the jump height comes from the entry for speed 12 in the
        // speed table. The peak over the next 0.6 seconds is 5.5.
        Skater.speed = 12f;
        Run("tap GameManager btnGameControlsPanel_Jump_Clicked", "wait 0.5");
        Assert.False(CameraLocker.obj_CameraLocker.followHeight);
        // While airborne, height following is off, so the camera locker stays at y 0.
        Assert.Equal(0f, At("Cameralocker").y);

        Assert.Equal(5.5f, Peak(0.6f), 2);
        Assert.True(CameraLocker.obj_CameraLocker.followHeight);
    }

    [Fact]
    public void Joystick_and_motion_tilt_turn_the_skater()
    {
        PlayerPrefs.SetFloat("_kMotionSenstivity", 2f);
        // 90 degrees a second at full lock; the joystick listener's value reaches the skater a frame later.
        Run("pref _kControlsSetup 1", "load 4", "stick 0.5", "wait 1");
        Assert.InRange(Get<Transform>("Skater").eulerAngles.y, 44f, 45f);

        // The turn adds another 90 degrees in one second, so a tilt of 0.5 at sensitivity 2 turns
        // as fast as full lock.
        Run("stick 0", "tilt 0.5", "wait 1");
        Assert.InRange(Get<Transform>("Skater").eulerAngles.y, 134f, 135.5f);
    }

    [Fact]
    public void Camera_button_switches_cameras_and_the_camera_follows_the_skater()
    {
        // Each camera tap swaps which of the two cameras is enabled.
        Run("load 4", "tap GameManager btnGameControlsPanel_Camera_Clicked");
        Assert.False(Get<Camera>("Main Camera").enabled);
        Assert.True(Get<Camera>("Camera_Top").enabled);

        Run("tap GameManager btnGameControlsPanel_Camera_Clicked");
        Assert.True(Get<Camera>("Main Camera").enabled);
        Assert.False(Get<Camera>("Camera_Top").enabled);

        Run("wait 0.1", "tap GameManager btnGameControlsPanel_Padel_Clicked", "wait 2");
        Assert.Equal(At("Skater").z, At("Cameralocker").z);
        // The locker matches the skater's z exactly, and the main camera trails it by 10.
        Assert.Equal(At("Skater").z - 10f, At("Main Camera").z, 2);
    }

    [Fact]
    public void Pause_freezes_time_after_the_panels_move_and_resume_restores_it()
    {
        // Control set 3 is used here because its rotation joystick is deactivated while paused and
        // activated again on resume.
        Run("pref _kControlsSetup 3", "load 4", "wait 0.1", "tap GameManager btnGameControlsPanel_Pause_Clicked");
        Assert.False(Get<EasyJoystick>("RotationJoystick").isActivated);
        Run("wait 0.5");
        // Half a second after pausing, the panels have moved but time still runs. By 0.7 seconds,
        // time scale is 0.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, At("Panel_PauseMenu").y, 3);
        Assert.Equal(-4f, At("Panel_GameControls").y, 3);

        Run("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
        string frozen = Get<UILabel>("Timer").text;
        Run("wait 1");
        Assert.Equal(frozen, Get<UILabel>("Timer").text);

        Run("tap GameManager btnPauseMenuPanel_Resume_Clicked", "wait 0.9");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<EasyJoystick>("RotationJoystick").isActivated);
        Assert.Equal(4f, At("Panel_PauseMenu").y, 3);
        Assert.Equal(0f, At("Panel_GameControls").y, 3);

        // Here resume is tapped at 0.3 seconds, before the freeze. One second later, time still
        // runs, so a freeze that was pending must not take effect after the resume.
        Run("tap GameManager btnGameControlsPanel_Pause_Clicked", "wait 0.3", "tap GameManager btnPauseMenuPanel_Resume_Clicked", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(4f, At("Panel_PauseMenu").y, 3);
    }

    [Fact]
    public void Quit_from_pause_requests_an_interstitial_fades_and_returns_to_the_menu()
    {
        // Quit is tapped after the freeze, and time scale is back to 1 at once.
        Run("load 4", "wait 0.1", "tap GameManager btnGameControlsPanel_Pause_Clicked", "wait 0.7", "tap GameManager btnPauseMenuPanel_Quit_Clicked");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Reports("interstitial requested"));

        Run("wait 0.5");
        // Halfway through the fade, alpha is near 0.5 and the level has not changed yet. The menu
        // has loaded by 0.9 seconds.
        Assert.InRange(Get<iTween.Fade>("iTween Camera Fade").alpha, 0.4f, 0.6f);
        Assert.Equal(4, Application.loadedLevel);

        Run("wait 0.4");
        Assert.Equal(2, Application.loadedLevel);

        // Quitting at 0.5 seconds, before the freeze, also reaches the menu within a second.
        Run("load 4", "wait 0.1", "tap GameManager btnGameControlsPanel_Pause_Clicked", "wait 0.5", "tap GameManager btnPauseMenuPanel_Quit_Clicked", "wait 1");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void Replay_starts_the_match_again_from_zero_and_exit_returns_to_the_menu()
    {
        Run("pref _kTimerOption 1", "load 4", "wait 0.1");
        Run("tap GameManager btnGameControlsPanel_Padel_Clicked", "tap GameManager btnGameControlsPanel_Padel_Clicked", "tap GameManager btnGameControlsPanel_Padel_Clicked", "wait 4");
        Assert.Equal(160, Collectible.score);

        // Replay reloads level 4. The 63 seconds let the new one-minute match time out with no
        // pedalling, so its stats read zero rather than 160.
        Run("tap GameManager btnGameStatsPanel_Replay_Clicked", "wait 63");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal("0", Get<UILabel>("lbl_Score").text);
        Assert.Equal("0", Get<UILabel>("lbl_TotalItems").text);

        int requests = Reports("interstitial requested");
        Run("tap GameManager btnGameStatsPanel_Exit_Clicked");
        // Exit requests one more interstitial at once, and the menu loads in the next frame.
        Assert.Equal(requests + 1, Reports("interstitial requested"));
        Run("wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void Desktop_keys_switch_camera_pedal_ollie_kickflip_and_jump()
    {
        // Each key is held for the given seconds. C switches to the top camera.
        Run("load 4", "wait 0.1", "key C 0.1");
        Assert.True(Get<Camera>("Camera_Top").enabled);

        Run("key Space 0.1");
        // Space pedals to a speed of 3, less 0.1 seconds of friction.
        Assert.InRange(Skater.speed, 2.9f, 3f);

        Run("key Alpha1 0.1");
        Assert.True(At("Skater").y > 0f);

        Run("wait 1", "key Alpha2 0.2");
        Assert.InRange(Get<Transform>("Skateboard").eulerAngles.z, 90f, 270f);

        // LeftShift jumps, and height following turns off in the air, just as with the jump
        // button.
        Run("wait 1", "key LeftShift 0.1");
        Assert.True(At("Skater").y > 0f);
        Assert.False(CameraLocker.obj_CameraLocker.followHeight);
    }

    [Fact]
    public void Mode_change_swaps_the_city_textures_between_day_and_night()
    {
        Run("load 5", "tap ModeChange SetMode_Night");
        var mode = Get<ModeChange>("ModeChange");
        // The city's two materials swap their textures together when the mode changes.
        Assert.Equal(new[] { "Buildings_Night", "Streets_Night" }, System.Array.ConvertAll(mode.CityMaterials, m => m.mainTexture.name));

        Run("tap ModeChange SetMode_Day");
        Assert.Equal(new[] { "Buildings_Day", "Streets_Day" }, System.Array.ConvertAll(mode.CityMaterials, m => m.mainTexture.name));
    }

    [Fact]
    public void Items_spin_a_fixed_angle_each_frame()
    {
        Run("load 4", "wait 1");

        // Sixty frames at 0.055 radians each make about 189.1 degrees. The turn is per frame, not
        // per second.
        Assert.Equal(60 * 0.055f * 180f / System.MathF.PI, Get<Transform>("Cap1").eulerAngles.y, 1);
    }

    [Fact]
    public void RevMob_fullscreen_that_arrives_before_the_menu_is_shown_on_entering_it_once_and_the_manager_goes_on_desktop()
    {
        Run("load 2", "wait 0.1");
        // On a Linux player the ad manager does not exist in the menu.
        Assert.False(GameObject.Find("MyRevMobManager"));

        Host.Start(RuntimePlatform.IPhonePlayer);
        // On iPhone the fullscreen ad arrives during the first level, one frame after it is
        // created, but it is not shown there.
        Run("wait 0.5", "load 1", "wait 0.5");
        Assert.Equal(0, Reports("fullscreen ad shown"));

        Run("load 2", "wait 1");
        // Entering the menu shows the ad that was waiting, and it shows it only once.
        Assert.Equal(1, Reports("fullscreen ad shown"));
    }

    [Fact]
    public void Device_Android_keys_quit_iPhone_follows_landscape_and_desktop_drops_it()
    {
        Run("wait 0.1");
        // On a Linux player the orientation object is gone.
        Assert.False(GameObject.Find("UpdateDeviceOrientation"));

        Host.Start(RuntimePlatform.IPhonePlayer);
        Run("wait 0.1", "orient LandscapeRight", "wait 0.1");
        Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
        // On iPhone the screen follows the device's landscape orientation, and the sleep timeout
        // is set to -1.
        Assert.Equal(-1, Screen.sleepTimeout);

        Host.Start(RuntimePlatform.Android);
        // On Android, Escape quits.
        Run("wait 0.1", "key Escape 0.1");
        Assert.Equal(1, Reports("Application.Quit"));
    }
}
