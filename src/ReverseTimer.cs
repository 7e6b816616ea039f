/*
 * Counts down from a chosen number of minutes on the UILabel of the same object. Start reads
 * _kTimerOption and sets mins and sec. When the option is missing, it saves 3 as the default.
 * Unless paused, Update adds the frame time to sec, which counts up. The formatter then turns sec
 * into remaining time, shown as minutes, seconds and hundredths. The static obj_ReverseTimer
 * points to the most recently started instance. The static timeOut is cleared in Start and set
 * once the display reads all zeros.
 */
using UnityEngine;

public class ReverseTimer : MonoBehaviour 
{	
	#region DECLARATIONS
	
	public static ReverseTimer obj_ReverseTimer;
	
	UILabel _lbl_Timer;
	[HideInInspector]
	public static bool timeOut;
	
	private float minsToCount; 
	private float secondsToCount;
	private bool show;
	private float sec;
	private float mins;
	private int ms;
	private int wholeSec;
	
    private bool _pauseTimer;
	
	private string minsStr;
	private string secStr;
	private string mSecStr;
	
	#endregion
	
	#region UNITY CALLBACKS
	
	void Awake()
	{	
        _lbl_Timer = GetComponent<UILabel>();
	}
	
	void Start()
	{
		obj_ReverseTimer = this;
		timeOut = false;
        _pauseTimer = false;
        
		#region CUSTOM TIMER
        
		// A stored value outside 0 to 3 leaves both counts at their default of 0 and the label
		// unchanged.
		if(PlayerPrefs.HasKey("_kTimerOption"))	
		{
			switch(PlayerPrefs.GetInt("_kTimerOption"))
			{
			// With 0 minutes, the first frame clamps sec and shows 00:00:00, so timeOut is set
			// immediately.
			case 0:
				minsToCount = 0;
				secondsToCount = 0;
				_lbl_Timer.text = "Timer  00:00:00";
				break;
			case 1:
				minsToCount = 1;
				secondsToCount = 0;
				_lbl_Timer.text = "Timer  01:00:00";
				break;
			case 2:
				minsToCount = 2;
				secondsToCount = 0;
				_lbl_Timer.text = "Timer  02:00:00";
				break;
			case 3:
				minsToCount = 3;
				secondsToCount = 0;
				_lbl_Timer.text = "Timer  03:00:00";
				break;
			}
		}
		else
		{
			PlayerPrefs.SetInt("_kTimerOption", 3);
			_lbl_Timer.text = "03:00:00";
			minsToCount = 3;
			secondsToCount = 0;
		}
		mins = minsToCount;
		
		// Because sec starts at 59, the first formatter call borrows a minute right away.
		sec = 59f - secondsToCount;
		
	#endregion
	}
	
	void Update()
	{
		if(!_pauseTimer)
	        RunTimer();
	}
	
	#endregion

    #region FUNCTIONS

    public void PauseTimer()
    {
        _pauseTimer = true;
    }
    
    public void ResumeTimer()
    {
        _pauseTimer = false;
    }

	/// <summary>
	/// Pausing just stops adding Time.deltaTime; the elapsed time in sec is kept.
	/// </summary>
	void RunTimer()
	{
		if(!show)
		{
			show = true;
			sec += Time.deltaTime;		
			R_Convert_Secs_To_Format_MMSSMM(sec);
		}
		else
		{
			sec += Time.deltaTime;
			R_Convert_Secs_To_Format_MMSSMM(sec);
		}
	}
	
	//================================================================
	void R_Convert_Secs_To_Format_MMSSMM(float seconds)
	{
		// Once sec reaches 59 a minute is borrowed and sec goes back 60, to just above -1 (shown
		// as 59); on the last minute sec is clamped instead, giving 00:00:00. Example: 3 minutes
		// shows 02:59:xx after the first frame.
		if(sec >= 59 && mins != 0)
		{
			mins -= 1;
			sec -= 60;
		}
		wholeSec = (int)sec;
		// Hundredths of a second rounded up, e.g. sec 12.345 gives wholeSec 12 and ms 35, displayed as 65.
		ms = (int)System.Math.Ceiling(100f * (sec - wholeSec));
		
		// This only happens on the last minute, once sec passes 59. Pinning ms to 100 makes the
		// hundredths wrap to 00.
		if(59f - sec < 0)
		{
			sec = 59;
			ms = 100;
		}
		
		if(mins < 10)
			minsStr = "0" + mins.ToString("F0");
		else
			minsStr = mins.ToString("F0");
		
		// Remaining seconds are 59 minus sec, truncated; for example, sec 12.345 gives 46.
		if((59f - sec) < 10)
			secStr = "0" + ((int)(59f - sec)).ToString();
		else
			secStr = ((int)(59f - sec)).ToString();
		
		// Subtracting from 100 turns rounded-up elapsed hundredths into remaining ones, and the
		// modulo renders both 0 and 100 as 00.
		if(((100 - ms) % 100) < 10)
			mSecStr = "0" + ((100 - ms) % 100).ToString("F0");
		else
			mSecStr = ((100 - ms) % 100).ToString("F0");
		
		_lbl_Timer.text = "Timer:  " + minsStr + ":" + secStr + ":" + mSecStr;

		// The check compares the formatted text, so timeOut stays true until the next Start.
		if((minsStr == "00") && (secStr == "00") && (mSecStr == "00"))
		{   
			timeOut = true;
		}
	}

    #endregion
}
