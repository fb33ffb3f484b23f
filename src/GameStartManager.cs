/*
 * Runs the home screen. Awake stores the device language in the static systemLanguage, keeps the
 * matching Japanese, Vietnamese or English UI and destroys the other two; Logo and WaterManager
 * later branch on that same string. Start sets sound on by default on first launch, loads the
 * saved toggle, prepares the home music and shows a Nend banner. Every frame the toggle drives the
 * music and is saved under "SoundOn", which WaterManager reads during play. The buttons play a
 * click and then load the game, open a page or show an i-mobile wall.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;
using NendUnityPlugin.Layout;
using UnityEngine.UI;
/// <summary>
/// Inspector-set references: the three language roots, the sound toggle and the info panel. Awake
/// keeps one language root and destroys the others.
/// </summary>
[System.Serializable]
public class uiStart
{
	public GameObject uiENG;
	public GameObject uiVI;
	public GameObject uiJP;
	public Toggle soundButton;
	public GameObject inforShow;
}
public class GameStartManager : MonoBehaviour 
{

	public uiStart uiManager;
	public Sound sound;
	#region Data members.
	/// <summary>
	/// Set in Awake: 1 for Japanese, 2 for Vietnamese and 0 for any other language.
	/// </summary>
	public static int langNo;
	/// <summary>
	/// Static, so it keeps counting across scene loads; Start adds one each time the home scene
	/// starts.
	/// </summary>
	public static int countStart;
	public static bool allowWall;
	
	private NendAdBanner banner;
	#endregion

	/// <summary>
	/// Static and set in Awake, so other scripts compare against the last value written; while it
	/// is still null, every branch on it falls through to English.
	/// </summary>
	public static string systemLanguage=null;

	void Awake()
	{

		// The enum name of the device language, such as "Japanese"; the string comparisons below
		// depend on that exact spelling.
		systemLanguage = Application.systemLanguage.ToString().Trim();
		Debug.Log (systemLanguage);
		if (systemLanguage == "Japanese") {
			langNo = 1;
			Debug.Log("ssss "+langNo);
			uiManager.uiJP.SetActive (true);
			if (uiManager.uiVI) {
				Destroy (uiManager.uiVI);
			}
			if (uiManager.uiENG) {
				Destroy (uiManager.uiENG);
			}
				
		} else if (systemLanguage == "Vietnamese") {
			langNo = 2;
			uiManager.uiVI.SetActive (true);
			if (uiManager.uiJP) {
				Destroy (uiManager.uiJP);
			}
			if (uiManager.uiENG) {
				Destroy (uiManager.uiENG);
			}
		} else {
			langNo = 0;
			uiManager.uiENG.SetActive (true);
			if(uiManager.uiVI) {
				Destroy (uiManager.uiVI);
			}
			if (uiManager.uiJP) {
				Destroy (uiManager.uiJP);
			}
		}
		
	}

	// Use this for initialization
	void Start () 
	{
		countStart++;

		uiManager.inforShow.SetActive (false);
		
		// GetInt returns 0 when the key is missing, so only the first launch takes this branch and
		// turns sound on.
		int hasPlayed = PlayerPrefs.GetInt ("HasPlayed");
		
		if (hasPlayed == 0) 
		{
			Prefs.SetBool ("SoundOn", true);
			PlayerPrefs.SetInt ("HasPlayed", 1);			
		}
		uiManager.soundButton.isOn = Prefs.GetBool ("SoundOn");
		
		// This only sets the loop and the clip; Update starts playback once it sees the toggle on
		// and the player silent.
		if (sound.BackgroundMusicPlayer && sound.backGroundHomeMusic) 
		{
			sound.BackgroundMusicPlayer.loop = true;
			sound.BackgroundMusicPlayer.audio.clip = sound.backGroundHomeMusic;
		}
		else if(uiManager.soundButton.isOn)
		{
			sound.BackgroundMusicPlayer.audio.Play ();
		}
		banner = NendUtils.GetBannerComponent("NendBanner");
		
		// Set layout
		banner.Layout(new NendAdDefaultLayoutBuilder()
		              .Gravity(40)
		              );
		
//		 Show banner
		ShowAd(banner);
		
	}
	
	/// <summary>
	/// Shows the ad and then resumes it; HideAd reverses both steps in the same order.
	/// </summary>
	protected void ShowAd(NendAd ad) 
	{
		ad.Show();
		ad.Resume();
	}
	
	protected void HideAd(NendAd ad)
	{
		ad.Hide();
		ad.Pause();
	}
	// Update is called once per frame
	void Update () 
	{
		// Runs every frame, so a flip of the toggle takes effect at once, and the choice is saved
		// under "SoundOn" for WaterManager to read.
		if (uiManager.soundButton.isOn) 
		{
			Prefs.SetBool ("SoundOn", true);
			if (!sound.BackgroundMusicPlayer.audio.isPlaying) 
				sound.BackgroundMusicPlayer.audio.Play ();
		} 
		else 
		{
			sound.BackgroundMusicPlayer.audio.Pause ();
			Prefs.SetBool ("SoundOn", false);
			
		}
	}
	
	
	public void playGame()
	{
		playSound(sound.clickSound);
		
		// Loads the play scene by name, where WaterManager runs the round.
		Application.LoadLevel("GamePlay");
	}
	public void worldRank()
	{
		playSound(sound.clickSound);
	}
	/// <summary>
	/// Shows the wall spot that ImobileController registers and starts in its Awake.
	/// </summary>
	public void toDayFeature()
	{
		playSound (sound.clickSound);
		//IMOBILE//
		IMobileSdkAdsUnityPlugin.show(ImobileController.SPOTIDFORWALL);
	}
	public void zalbevelRedirect()
	{
		playSound (sound.clickSound);
		Application.OpenURL ("http://studio.example/");
	}
	/// <summary>
	/// Tries the app profile link first; the web page opens only when the elapsed-time check below
	/// is met.
	/// </summary>
	public void fBShare()
	{
		playSound (sound.clickSound);
		float before = Time.timeSinceLevelLoad;
		Application.OpenURL ("fb://profile/100000000000000");
		float diff = Time.timeSinceLevelLoad - before;
		if(diff < -1){
			Application.OpenURL ("https://www.facebook.com/pages/ExampleStudio/100000000000000?fref=ts");
		}
	}
	/// <summary>
	/// Uses the same app-link-then-web pattern as fBShare.
	/// </summary>
	public void tWShare()
	{
		playSound (sound.clickSound);
		float before = Time.timeSinceLevelLoad;
		Application.OpenURL ("twitter:///user?screen_name=examplestudio");
		float diff = Time.timeSinceLevelLoad - before;
		if(diff < -1){
			Application.OpenURL ("https://www.twitter.com/examplestudio");
		}
	}
	/// <summary>
	/// Both handlers check the panel state first, so a repeated tap plays no click and changes
	/// nothing.
	/// </summary>
	public void showInfor(){
		if (!uiManager.inforShow.activeSelf) 
		{
			playSound(sound.clickSound);
			uiManager.inforShow.SetActive (true);
		}
	}
	public void closeInfor(){
		if (uiManager.inforShow.activeSelf) 
		{
			playSound(sound.clickSound);
			uiManager.inforShow.SetActive (false);
		}
	}
	/// <summary>
	/// Plays through this object's own AudioSource rather than the music player, and only while the
	/// toggle is on; a null clip is skipped.
	/// </summary>
	private void playSound(AudioClip ac)
	{
		if (ac && uiManager.soundButton.isOn) 
		{
			audio.clip = ac;
			audio.Play();
		}
	}
}
