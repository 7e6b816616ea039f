/*
 * Seeds default settings on first launch and clears the ad-visibility flags on every launch. After
 * a 0.1 s wait it instantiates the iOS ad prefabs chosen in the inspector when mobile controls are
 * on and the player is not Android.
 */
using UnityEngine;
using System.Collections;

public class InitialPlayerPrefs : MonoBehaviour
{
		// For ios iad and admob...
		public bool useiAD;
		public bool useAdmobIphone;
		public Transform ios_iAd_prefab;
		public Transform ios_Admob_prefab;

		private IEnumerator Start ()
		{

				// Sensitivity...
				if (!PlayerPrefs.HasKey ("_kMotionSenstivity")) {
						PlayerPrefs.SetFloat ("_kMotionSenstivity", 1f);
				}
		

				// Sounds...
				if (!PlayerPrefs.HasKey ("_kUseAllSounds")) {
						PlayerPrefs.SetInt ("_kUseAllSounds", 1);
				}
		

				// Controls...
				if (!PlayerPrefs.HasKey ("_kControlsSetup")) {
						PlayerPrefs.SetInt ("_kControlsSetup", 1);
				}
		
				if (!PlayerPrefs.HasKey ("_kSelectedCharacter")) {
						PlayerPrefs.SetInt ("_kSelectedCharacter", 3);
				}
		

				// Set iAd...
				PlayerPrefs.SetInt ("_kiAdIsVisible", 0);

				// Set Admob...
				PlayerPrefs.SetInt ("_kAdmobIphoneIsVisible", 0);

				// Set RevMob banner Ad...
				PlayerPrefs.SetInt ("_kRevMobBannerAdIsVisible", 0);


				// Show iAd and Admob ios ads...
				yield return new WaitForSeconds (0.1f);

				// This is the same condition under which GameManager keeps the iPod widgets
				// visible.
				if (PlayerPrefs.GetInt ("_kUseMobileControls") == 1 && PlayerPrefs.GetInt ("_kIsPlayerAndroid") == 0) {
						if (useiAD) {
								Instantiate (ios_iAd_prefab, Vector3.zero, Quaternion.identity);
						}

						if (useAdmobIphone) {
								Instantiate (ios_Admob_prefab, Vector3.zero, Quaternion.identity);
						}
				}

		}
}
