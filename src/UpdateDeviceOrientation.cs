/*
 * Keeps one persistent object that, a frame after starting, stops the screen from sleeping and
 * reads PlayerPrefs to pick a mode. When mobile controls are off, the object is removed. In
 * Android mode, Home or Escape quits the app. In any other mode, the screen follows the device's
 * landscape orientation. After each level load it looks up the HUD camera again. LateUpdate
 * shrinks the main and HUD viewports from the bottom while either ad flag is 1, and restores them
 * otherwise.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AnimationOrTween;

public class UpdateDeviceOrientation : MonoBehaviour 
{
	bool isAndroid;
	
	Camera camera_HUD;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
		
		// Screen.sleepTimeout = -1 is not a time in seconds; it is the value Unity uses for
		// SleepTimeout.NeverSleep.
		Screen.sleepTimeout = -1;
		
		if(PlayerPrefs.GetInt("_kUseMobileControls") == 0)
		{
			isAndroid = false;
			Destroy(gameObject);
			yield return new WaitForEndOfFrame();
		}
		else
		{
			if(PlayerPrefs.GetInt("_kIsPlayerAndroid") == 1)
			{
				isAndroid = true;
			}
			else
			{
				isAndroid = false;
			}			
		}

		GC.Collect();
		
		yield return new WaitForEndOfFrame();
	}
	
	void OnLevelWasLoaded(int currentLevel)
    {
		// This object outlives scenes, so the HUD camera is found again on every level load. When
		// it is absent, the reference is null and the resize helpers skip it.
		if(GameObject.Find("CameraHUD"))
		{
        	camera_HUD = GameObject.Find("CameraHUD").GetComponent<Camera>();
		}
		else
		{
			camera_HUD = null;
		}
    }
	
	void Update()
	{
		if(isAndroid)
		{
			if(Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape))
			{
				Application.Quit();
				return;
			}
		}
		else 
		{
			// Portrait, face-up and unknown orientations leave the current screen orientation as
			// it is.
			if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			{
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
		}
	}
	
	void LateUpdate()
	{
		// Cameras are left alone until both ad keys have been written.
		if(PlayerPrefs.HasKey("_kiAdIsVisible") && PlayerPrefs.HasKey("_kAdmobIphoneIsVisible"))
		{
			if(PlayerPrefs.GetInt("_kiAdIsVisible") == 1 || PlayerPrefs.GetInt("_kAdmobIphoneIsVisible") == 1)
			{
				ResizeDownCameraRects();
			}
			else
			{
				RestoreCameraRects();
			}
		}
	}
	
	void ResizeDownCameraRects()
	{
		// Moving the viewport origin up by 0.08 leaves a bottom strip of 8% of the screen height
		// uncovered by these cameras.
		Camera.main.rect = new Rect(0, 0.08f, 1, 1);
		if(camera_HUD)
		{
			camera_HUD.rect = new Rect(0, 0.08f, 1, 1);
		}
	}
	
	void RestoreCameraRects()
	{
		Camera.main.rect = new Rect(0, 0, 1, 1);
		if(camera_HUD)
		{
			camera_HUD.rect = new Rect(0, 0, 1, 1);
		}
	}
}
