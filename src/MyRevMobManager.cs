/*
 * Keeps one persistent object that starts RevMob with per-platform app ids and shows a cached
 * fullscreen ad when level 2 is reached. RevMob calls back AdDidReceive, AdDidFail and
 * AdDisplayed, and these share two fields with OnLevelWasLoaded: fullScreen holds the cached ad
 * and DoneReceivedFullScreen records that it has arrived. An ad is shown either when it arrives
 * while level 2 is loaded or when level 2 loads after it arrived. Banner visibility is stored in a
 * PlayerPrefs key, and the object removes itself when useRevMob is false or mobile controls are
 * off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyRevMobManager : MonoBehaviour, IRevMobListener
{
    #region RevMob Init
    
    static private readonly Dictionary<string, string> appIds = new Dictionary<string,string>
        {
            { "Android", "YOUR_ANDROID_REVMOB_APP_ID" },
            { "IOS", "YOUR_IOS_REVMOB_APP_ID" }
        };
    
    private RevMob revmob;
    private RevMobFullscreen fullScreen;
    
    #endregion
    
    // Use this for initialization
    void Awake ()
    {
        if(!useRevMob)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        // The SDK is started only once and only while useRevMob is set.
        if(revmob == null && useRevMob)
        {
            revmob = RevMob.Start(appIds, "MyRevMobManager");
        }
    }
    
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        
        // GetInt returns 0 for a missing key, so an unset preference also removes the object.
        if(PlayerPrefs.GetInt("_kUseMobileControls") == 0)
        {
            Destroy(gameObject);
            yield return new WaitForEndOfFrame();
        }
    }
    
	private bool DoneReceivedFullScreen = false;
	
	public bool useRevMob = false;
	private bool useRevMob_ios_banner_Ads = false;
	
    #region RevMob Setup
    public void AdDidReceive(string revMobAdType) 
    { 
        if (revMobAdType == "Fullscreen") 
        { 
			DoneReceivedFullScreen = true;
			// If level 2 is already loaded, the ad is shown at once. Otherwise it waits in the
			// cache until OnLevelWasLoaded sees level 2.
			if(Application.loadedLevel == 2)
			{
				fullScreen.Show();
				fullScreen = null;
			}
        } 
    }
	
    public void AdDidFail(string revMobAdType) 
    { 
	if (revMobAdType == "Banner")
        { 
			PlayerPrefs.SetInt("_kRevMobBannerAdIsVisible", 0);
        } 
	else if (revMobAdType == "Fullscreen")
        {
			DoneReceivedFullScreen = false;
			// Dropping the failed ad lets the next level load create a new one.
			fullScreen = null;
        }
    }
    
    void OnLevelWasLoaded(int currentLevel)
    {
		if(revmob != null)
		{
			// The cache is only recreated after a Show or a failure cleared it, so each ad object is
			// shown at most once.
			if(fullScreen == null)
			{
				// Caching a first fullscreen on start
				fullScreen = revmob.CreateFullscreen();
			}

			if(currentLevel == 2)				// 2 -> main menu
			{
				if(DoneReceivedFullScreen)
				{
					fullScreen.Show();
					fullScreen = null;
				}
			}
		}
    }
    
    void OnApplicationPause(bool isPaused)
    {
    }

    public void AdDisplayed(string revMobAdType) 
    {	
        if (revMobAdType == "Banner") 
        {
			PlayerPrefs.SetInt("_kRevMobBannerAdIsVisible", 1);
        }
		else if (revMobAdType == "Fullscreen") 
		{
			// Clearing the flag keeps a later level-2 load from trying to show an ad that has
			// already been displayed.
			DoneReceivedFullScreen = false;
		}	
    }
    
    public void UserClickedInTheAd(string revMobAdType) {}
    
    public void UserClosedTheAd(string revMobAdType) {}
    
    public void InstallDidReceive(string message) {}
    
    public void InstallDidFail(string message) {}
    
    #endregion
}
