/*
 * Drives the game's scripts through text commands passed to Run, then checks labels, static flags,
 * saved preferences and scene positions. Each test sets preferences or the host platform before
 * its "load" command so that the loaded scene sees them, then waits a few frames before asserting.
 * Tests are grouped by the script whose rules they pin down.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on, grouped by script.</summary>
public class RuleTests : Play
{
    // ReverseTimer

    [Theory]
    [InlineData(0, "Timer:  00:00:00")]
    [InlineData(1, "Timer:  00:59:")]
    [InlineData(2, "Timer:  01:59:")]
    [InlineData(3, "Timer:  02:59:")]
    [InlineData(-1, "Timer:  02:59:")]
    public void Timer_label_starts_from_each_option_and_from_3_minutes_with_none_saved(int option, string label)
    {
        if (option >= 0)
            Run("pref _kTimerOption " + option);
        // About one frame at 60 fps, enough for the label to update once; option 0 is expected to
        // show all zeros and set timeOut straight away.
        Run("load 4", "wait 0.0167");

        // Only the leading fields are compared, because the last field keeps moving after the
        // first frame.
        Assert.StartsWith(label, Get<UILabel>("Timer").text);
        Assert.Equal(option == 0, ReverseTimer.timeOut);
        Assert.Equal(option < 0 ? 3 : option, PlayerPrefs.GetInt("_kTimerOption"));
    }

    [Fact]
    public void Timer_times_out_only_once_every_field_reads_00()
    {
        // Option 1 counts down from one minute, so 59.95 s leaves under 0.05 s and the last field
        // still reads 01 to 09.
        Run("pref _kTimerOption 1", "load 4", "wait 59.95");
        Assert.Matches("^Timer:  00:00:0[1-9]$", Get<UILabel>("Timer").text);
        Assert.False(ReverseTimer.timeOut);

        // Another 0.1 s passes the end, and only then do the label and timeOut both read zero.
        Run("wait 0.1");
        Assert.Equal("Timer:  00:00:00", Get<UILabel>("Timer").text);
        Assert.True(ReverseTimer.timeOut);
    }

    // GameManager

    [Fact]
    public void Practice_has_no_time_out()
    {
        // Scene 3 with option 0 sets timeOut, yet the skater stays enabled and the stats panel is
        // expected at y 4.
        Run("pref _kTimerOption 0", "load 3", "wait 1");

        Assert.True(ReverseTimer.timeOut);
        Assert.Equal(4f, At("Panel_GameStats").y);
        Assert.True(Skater.enabled);
    }

    [Fact]
    public void Jump_height_follows_each_speed_band_with_none_below_1_2_or_off_the_ground()
    {
        // The speeds and heights arrays are read as pairs: 1.1 is below the 1.2 band, so it gives
        // no jump, and only that row expects followHeight to be true.
        float[] speeds = { 12f, 10f, 8f, 5f, 3f, 1.2f, 1.1f };
        float[] heights = { 5.5f, 5.1f, 5f, 3.8f, 2.9f, 2.5f, 0f };
        for (int row = 0; row < speeds.Length; row++)
        {
            Run("load 4", "wait 0.1");
            Skater.speed = speeds[row];
            Run("tap GameManager btnGameControlsPanel_Jump_Clicked");
            Assert.Equal(heights[row] == 0f, CameraLocker.obj_CameraLocker.followHeight);
            Assert.Equal(heights[row], Peak(1.3f), 2);
        }

        // The ollie lifts the skater first, so a jump at top speed is expected to peak under 1
        // with followHeight still true.
        Run("load 4", "wait 0.1", "tap GameManager btnGameControlsPanel_Ollie_Clicked", "wait 0.1");
        Skater.speed = 12f;
        Run("tap GameManager btnGameControlsPanel_Jump_Clicked");
        Assert.True(CameraLocker.obj_CameraLocker.followHeight);
        Assert.True(Peak(1f) < 1f);
    }

    [Fact]
    public void Dpad_ramps_while_held_negated_for_left_and_starts_again_after_release()
    {
        // Three frames of 1/60 s ramp lerpAmt to 1/3, so Lerp(0.1, 1) gives 0.4, scaled by deltaTime * 50.
        Run("load 4", "wait 0.1", "hold GameManager btnDpadControls_DPad_left_Pressed 0.05");
        Assert.Equal(-0.4f * 50f / 60f, Skater.Dpad_SteerLR_Value, 4);
        // Steering left wraps yaw below 360, into the 300 to 359.9 range.
        Assert.InRange(Get<Transform>("Skater").eulerAngles.y, 300f, 359.9f);

        Run("tap GameManager btnDpadControls_DPad_left_released");
        Assert.Equal(0f, Skater.Dpad_SteerLR_Value);

        // Release resets the ramp, so one frame gives lerpAmt 1/9 and Lerp(0.1, 1) gives 0.2,
        // positive for right.
        Run("hold GameManager btnDpadControls_DPad_right_Pressed 0.0167");
        Assert.Equal(0.2f * 50f / 60f, Skater.Dpad_SteerLR_Value, 4);
    }

    [Fact]
    public void Controls_setup_other_than_1_or_2_shows_set_3_with_the_joystick_at_offset_0()
    {
        // 7 falls outside 1 and 2, so set 3 is expected at y 0, set 1 at -10, and the joystick
        // offset at zero.
        Run("pref _kControlsSetup 7", "load 4");

        Assert.Equal(0f, At("_Controls_Set3").y);
        Assert.Equal(-10f, At("_Controls_Set1").y);
        var offset = Get<EasyJoystick>("RotationJoystick").JoystickPositionOffset;
        Assert.Equal((0f, 0f), (offset.x, offset.y));
    }

    [Fact]
    public void iPod_widgets_stay_on_iPhone_and_go_on_Android()
    {
        // The platform must be chosen before loading, since the widgets are placed on load.
        Host.Start(RuntimePlatform.IPhonePlayer);
        Run("load 4");
        Assert.Equal(0f, At("_iPodStuff").y);

        Host.Start(RuntimePlatform.Android);
        Run("load 4");
        Assert.Equal(1000f, At("_iPodStuff").y);
        Assert.Equal(1000f, At("Checkbox_UseiPod").y);
    }

    // MainMenuManager

    [Fact]
    public void Saved_controls_take_motion_then_dpad_and_joystick_when_none_is_ticked()
    {
        Run("load 2", "wait 0.1");
        var motion = Get<UICheckbox>("Checkbox_Motion");
        var dpad = Get<UICheckbox>("Checkbox_Dpad");
        var joystick = Get<UICheckbox>("Checkbox_Joystick");

        // Motion wins when all three are ticked (1); without motion, the dpad gives 2; with none
        // ticked, the result is 3.
        motion.isChecked = dpad.isChecked = joystick.isChecked = true;
        Run("wait 0.0167");
        Assert.Equal(1, PlayerPrefs.GetInt("_kControlsSetup"));

        motion.isChecked = false;
        Run("wait 0.0167");
        Assert.Equal(2, PlayerPrefs.GetInt("_kControlsSetup"));

        dpad.isChecked = joystick.isChecked = false;
        Run("wait 0.0167");
        Assert.Equal(3, PlayerPrefs.GetInt("_kControlsSetup"));
    }

    [Fact]
    public void Practice_loads_at_once_with_timer_option_0_and_skips_the_skill_panel()
    {
        // The practice button shows the loading label at once and adds no iTween to the skill
        // panel.
        Run("load 2", "wait 0.1", "tap MainMenuManager btnSelectThemePanel_Theme1_Practice_Clicked");
        Assert.True(Get<UILabel>("lbl_loading_Theme").enabled);
        Assert.Null(Get<iTween>("Panel_SkillLevel"));

        // One frame later, level 3 is loaded and timer option 0 is saved.
        Run("wait 0.0167");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("_kTimerOption"));
    }

    // InitialPlayerPrefs

    [Fact]
    public void First_launch_keeps_saved_values_and_shows_no_iPhone_ads_on_Android()
    {
        Host.Start(RuntimePlatform.Android);
        // Values stored before level 1 must survive first-launch setup unchanged.
        PlayerPrefs.SetFloat("_kMotionSenstivity", 0.5f);
        Run("pref _kControlsSetup 2", "pref _kSelectedCharacter 1", "pref _kUseAllSounds 0", "load 1", "wait 0.2");

        Assert.Equal(0.5f, PlayerPrefs.GetFloat("_kMotionSenstivity"));
        Assert.Equal(2, PlayerPrefs.GetInt("_kControlsSetup"));
        Assert.Equal(1, PlayerPrefs.GetInt("_kSelectedCharacter"));
        Assert.Equal(0, PlayerPrefs.GetInt("_kUseAllSounds"));
        Assert.False(GameObject.Find("iAdBanner(Clone)"));
    }

    // UpdateDeviceOrientation

    [Fact]
    public void Banner_lifts_the_camera_rects_only_once_both_banner_keys_exist_and_they_come_back()
    {
        Host.Start(RuntimePlatform.IPhonePlayer);
        // With only the iAd key present, the camera rect stays at y 0.
        Run("load 4", "pref _kiAdIsVisible 1", "wait 0.1");
        Assert.Equal(0f, Get<Camera>("Main Camera").rect.y);

        // Adding the second key lifts both camera rects to 0.08, even though its value is 0.
        Run("pref _kAdmobIphoneIsVisible 0", "wait 0.1");
        Assert.Equal(0.08f, Get<Camera>("Main Camera").rect.y);
        Assert.Equal(0.08f, Get<Camera>("CameraHUD").rect.y);

        // Turning the iAd key off returns both rects to 0.
        Run("pref _kiAdIsVisible 0", "wait 0.1");
        Assert.Equal(0f, Get<Camera>("Main Camera").rect.y);
        Assert.Equal(0f, Get<Camera>("CameraHUD").rect.y);
    }
}
