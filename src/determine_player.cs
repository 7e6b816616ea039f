/*
 * Runs the startup sequence according to the loaded scene index. In scene 0, Awake records
 * platform flags in PlayerPrefs and turns off autorotation; Start then plays a full-screen movie,
 * loads scene 1, requests an interstitial ad, and destroys its own object. In scene 1, after 2.5
 * seconds it runs the genuine check where one exists, then either loads scene 2 asynchronously
 * with a camera fade or shows an alert. Any other scene index does nothing.
 */
using UnityEngine;
using System.Collections;

public class determine_player : MonoBehaviour {
    /// <summary>
    /// Starts true, so when no genuine check is available the app still moves on to scene 2.
    /// </summary>
    private bool isAppGenuine = true;
	public GameObject Go_GenuineAlert;
	
	void Awake(){
		if(Application.loadedLevel==0){
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
				// The mobile-controls flag is 1 on iPhone and Android; the Android flag is 1 only
				// on Android.
				PlayerPrefs.SetInt("_kUseMobileControls",1);
				if(Application.platform == RuntimePlatform.Android){
					PlayerPrefs.SetInt("_kIsPlayerAndroid",1);
				}else{
					PlayerPrefs.SetInt("_kIsPlayerAndroid",0);
				}
			}else{
				PlayerPrefs.SetInt("_kUseMobileControls",0);
				PlayerPrefs.SetInt("_kIsPlayerAndroid",0);
            }
            // With all four autorotation targets off, the device will not rotate the screen to a
            // new orientation.
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
		}
	}
	
	IEnumerator Start () {
		if(Application.loadedLevel==0){
			System.GC.Collect();
			yield return new WaitForSeconds (0.1f);
            // CancelOnInput lets a touch skip the movie.
            Handheld.PlayFullScreenMovie("sulaba_advert1.mp4", Color.black,FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
            yield return new WaitForSeconds (0.01f);
            Application.LoadLevel(1);
            AdmobAd.Instance().LoadInterstitialAd();
            System.GC.Collect();
			yield return null;
			Destroy (this.gameObject);
		}else if(Application.loadedLevel==1){
			System.GC.Collect();
			yield return new WaitForSeconds (2.5f);
			
			if(Application.genuineCheckAvailable) {
				if(Application.genuine) {
					// The user has installed the app from the correct publisher (recommended action: business as usual)
					isAppGenuine = true;
                }else{
					// The user has installed a pirated version (recommended action: degrade gracefully)
					isAppGenuine = false;
                }
			}
			if(isAppGenuine){
				AsyncOperation async = Application.LoadLevelAsync(2);
				// Suspends the coroutine until scene 2 has finished loading.
				yield return async;
				
				System.GC.Collect();

                iTween.CameraFadeAdd();
		        // Fades to full opacity over one second; the 0.7-second wait lets most of that
		        // fade play before the object is destroyed.
		        iTween.CameraFadeTo(1f,1f);
				yield return new WaitForSeconds(0.7f);
				yield return null;
				Destroy (this.gameObject);
			}else{
				yield return new WaitForSeconds (1f);
				// If no alert is assigned, nothing is shown and the scene stays as it is.
				if(Go_GenuineAlert){
					AudioListener.pause = true;
					// Pauses all audio, then slides the alert to local y 0 over one second.
					iTween.MoveTo(Go_GenuineAlert, iTween.Hash("y",0f,"time",1f,"easetype",iTween.EaseType.linear,"space",Space.Self));
				}
			}
		}
	}
}
