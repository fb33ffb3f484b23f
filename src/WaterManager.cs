/*
 * Runs one round of the melon game. Start resets the static round state, keeps only the UI for the
 * language GameStartManager chose, finds four tagged spawn points and starts the random coroutine,
 * which spawns melons at random intervals until the round ends. WaterMelonController writes to
 * score and numberOfFalse directly. Update ends the round at 20 misses, keeps a top-three score
 * list in PlayerPrefs, shows either the popup or the game-over panel, and chooses the music.
 * Button handlers pause, replay, go home or show ads by ImobileController's spot ids.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// Inspector-set panels and texts: the language roots, the final score and top-three labels, and
/// the high-score popup with its star effect.
/// </summary>
[System.Serializable]
public class UI
{
	public GameObject gameOverArea;
	
	public GameObject ENG;
	public GameObject JP;
	public GameObject VI;
	
	public Text NowScore;
	
	public Text Top1;
	public Text Top2;
	public Text Top3;


	
	public GameObject starParticle;
	
	public GameObject PopUpArea;
	
	public Text popupScore;

}
public class WaterManager : MonoBehaviour {
	
	#region Data members.
	/// <summary>
	/// Static so WaterMelonController can add one per hit; Start sets it back to 0.
	/// </summary>
	public static int score;
	public static bool isGameOver;
	
	/// <summary>
	/// Misses, raised by WaterMelonController when a melon reaches the destroyer; 20 misses end the
	/// round.
	/// </summary>
	public static int numberOfFalse;	
	public static bool isPause;
	
	public UI ui;
	public Sound sound;
	public WaterMelon waterMelon;
	public Text scoreTxt;
	public Text missTxt;
	
	private GameObject spawnLeft;
	private GameObject spawnRight;
	private GameObject spawn0;
	private GameObject spawn_0;
	/// <summary>
	/// Counts finished rounds across scene loads, since Start never resets it; every third round
	/// shows a full-screen ad.
	/// </summary>
	public static int countGameOver;
	private int countNumberOfWM0;
	/// <summary>
	/// allowPopUp and allowCount make the ad and the round count happen once per round, even though
	/// the game-over branch runs every frame; Start sets both back to true.
	/// </summary>
	public static bool allowPopUp;
	public static bool allowCount = true;
	private bool isHighScore;
	private bool isLoseSound = true;
	private bool allowGameOverArea = true;
	
	/// <summary>
	/// Loop bound for random; it rises with each spawn, so it stays two ahead of the loop counter
	/// while the round lasts.
	/// </summary>
	private int spawnLimit = 2;
	#endregion

	// Use this for initialization
	void Start () 
	{
		Debug.Log ("Count 1: " + countGameOver);
		// Static fields survive a scene reload, so without these resets rePlay would carry over
		// the last round's values.
		score = 0;
		numberOfFalse = 0;
		isGameOver = false;
		isHighScore = false;
		isLoseSound = true;
		allowPopUp = true;
		allowCount = true;
		// Restores normal time in case the last round was left paused; at a timeScale of 0,
		// deltaTime and WaitForSeconds both stop.
		Time.timeScale = 1;

		ui.PopUpArea.SetActive (false);
		ui.gameOverArea.SetActive (false);
		ui.starParticle.SetActive(false);
		// A null systemLanguage, as when this scene runs before the home scene, falls through to
		// the English branch.
		if(GameStartManager.systemLanguage == "Japanese"){
			if(ui.ENG){
				Destroy(ui.ENG);
			}
			if(ui.VI){
				Destroy(ui.VI);
			}
		}else if(GameStartManager.systemLanguage == "Vietnamese"){
			if(ui.ENG){
				Destroy(ui.ENG);
			}
			if(ui.JP){
				Destroy(ui.JP);
			}
		}else{
			if(ui.JP){
				Destroy(ui.JP);
			}
			if(ui.VI){
				Destroy(ui.VI);
			}
		}
		

		
		// Spawn points are found by tag; randomWaterMelon uses only their x positions.
		spawnLeft = GameObject.FindGameObjectWithTag ("SpawnPointLeft");
		spawnRight = GameObject.FindGameObjectWithTag ("SpawnPointRight");
		spawn0 = GameObject.FindGameObjectWithTag ("Spawn0");
		spawn_0 = GameObject.FindGameObjectWithTag ("Spawn_0");
		
		StartCoroutine (random ());
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isGameOver) 
		{
			if(allowCount){
				countGameOver++;
				allowCount = false;
			}

			// Fires on rounds 3, 6, 9 and so on; allowPopUp keeps it to one show per round.
			if (countGameOver >= 3 && countGameOver % 3 == 0 && allowPopUp) 
			{
				IMobileSdkAdsUnityPlugin.show (ImobileController.SPOTIDFORFULL);
				allowPopUp = false;
			}

			// Score is the best. A new score takes its rank and moves the ones below it down one.
			// Example: with 30, 12 and 5 stored, a score of 20 gives 30, 20 and 12. Ties are not
			// stored, so running this every frame writes nothing twice.
			if (PlayerPrefs.GetFloat ("Score") < score) 
			{
				PlayerPrefs.SetFloat ("Score3", PlayerPrefs.GetFloat ("Score2"));
				PlayerPrefs.SetFloat ("Score2", PlayerPrefs.GetFloat ("Score"));
				PlayerPrefs.SetFloat ("Score", score);
				isHighScore = true;
			}
			
			// Second-place case: with 30, 12 and 5 stored, a score of 25 gives 30, 25 and 12.
			if (PlayerPrefs.GetFloat ("Score") > score && score > PlayerPrefs.GetFloat ("Score2")) 
			{
				PlayerPrefs.SetFloat ("Score3", PlayerPrefs.GetFloat ("Score2"));
				PlayerPrefs.SetFloat ("Score2", score);
			}
			
			// Only the third slot changes: with 30, 20 and 12 stored, a score of 15 gives 30, 20
			// and 15.
			if (PlayerPrefs.GetFloat ("Score2") > score && score > PlayerPrefs.GetFloat ("Score3")) 
			{
				PlayerPrefs.SetFloat ("Score3", score);
			}
			
			// These texts are rewritten on every frame while the round is over.
			ui.NowScore.text = score.ToString();
			
			ui.Top1.text = PlayerPrefs.GetFloat ("Score").ToString();
			ui.Top2.text = PlayerPrefs.GetFloat ("Score2").ToString();
			ui.Top3.text = PlayerPrefs.GetFloat ("Score3").ToString();
			
			// Once the popup has been shown, allowGameOverArea stops Update from bringing the game-over
			// panel back. closePopUp shows that panel instead.
			if (isHighScore) 
			{
				ui.gameOverArea.SetActive (false);
				showPopUp ();
				
				allowGameOverArea = false;
			}
			
			if (!isHighScore && allowGameOverArea) 
			{
				ui.gameOverArea.SetActive (true);
			}

		} 
		else 
		{
			ui.gameOverArea.SetActive (false);
		}
		
		scoreTxt.text = "Score: " + score.ToString();
		missTxt.text = "Miss: " + numberOfFalse.ToString();
		
		// This check runs after the game-over block, so the panels first appear on the frame after
		// the twentieth miss.
		if (numberOfFalse >= 20) 
		{
			isGameOver = true;
		}
		
		// The G key reloads the play scene, which starts a fresh round through Start.
		if (Input.GetKeyDown (KeyCode.G)) 
		{
			Application.LoadLevel("GamePlay");
		}
		
		// Music plays only during the round with sound on. Volume eases towards its target by 0.3
		// times deltaTime per frame, about 0.005 at 60 fps. After the round with sound on, the winner
		// clip plays on a high score, otherwise the lose clip plays once.
		if (!isGameOver
			&& Prefs.GetBool ("SoundOn")) 
		{
			// audio is this object's own AudioSource; the round music, the winner and lose clips,
			// and click sounds all share it.
			audio.clip = sound.backGroundPlayMusic;
			audio.loop = false;
			audio.volume = Mathf.Lerp (audio.volume, 1.5f, 0.3f * Time.deltaTime);
			if (!audio.isPlaying)
				audio.Play ();
		} 
		else if (isHighScore && Prefs.GetBool ("SoundOn")) 
		{
			audio.clip = sound.winner;
			audio.loop = false;
			audio.volume = Mathf.Lerp (audio.volume, 1f, 0.3f * Time.deltaTime);
			if (!audio.isPlaying)
				audio.Play ();
		} 
		else if (isGameOver && isLoseSound && Prefs.GetBool ("SoundOn")) 
		{
			audio.clip = sound.gameOver;
			audio.loop = false;
			if (!audio.isPlaying) 
			{
				audio.Play ();
				isLoseSound = false;
			}
		}
	}
	
	private void setFalse()
	{
		isHighScore = false;
	}
	
	/// <summary>
	/// Spawns one melon, waits, and repeats. Because i and spawnLimit each rise by one per spawn,
	/// the gap between them stays at two and the loop keeps running. Once isGameOver is set, only i
	/// rises, so the loop ends within the same frame and spawns nothing more. WaitForSeconds uses
	/// scaled time, so pausing also halts spawning.
	/// </summary>
	IEnumerator random()
	{
		int i = 0;
		while (i <= spawnLimit) 
		{
			if(!isGameOver)
			{
				randomWaterMelon();
				spawnLimit++;
				float time = 0;
				
				// The first three waits are drawn from 0 to 1.6 seconds; each wait of at most 4
				// seconds adds one to countNumberOfWM0.
				if (countNumberOfWM0 <= 2) 
				{
					time = Random.Range(0f, 1.6f);
					
				} 
				else 
				{
					time = Random.Range(5.0f, 1.6f);
				}
				
				if (time >= 0 && time <= 4) 
				{
					countNumberOfWM0++;
				}
				
				yield return new WaitForSeconds(time);
			}
			i++;
		}
	}
	
	/// <summary>
	/// More prefabs unlock as the score grows. The int form of Range excludes its top value, so up
	/// to a score of 5 it returns 0 to 7, which randomWaterMelon maps only to go0, go_0, go2 and
	/// go_2. Above a score of 15 it reaches 37, which maps to go_12.
	/// </summary>
	int randomNumber()
	{
		int number = 0;
		
		if (score <= 5) 
		{
			number = Random.Range (0, 8);			
		} 
		else if (score <= 10) 
		{
			number = Random.Range (0, 26);

		} 
		else if (score <= 15) 
		{
			number = Random.Range (0, 32);
			
		} 
		else 
		{
			number = Random.Range (0, 38);
		}
		return number;
	}
	
	/// <summary>
	/// Maps the number to a prefab by threshold: for example, 6 falls in the range 5 to 7 and
	/// spawns go_2 at spawnRight. Names without an underscore start from spawnLeft and names with
	/// one start from spawnRight. The exceptions are go0 and go_0, which use spawn0 and spawn_0.
	/// Each spawn gets a new random height y.
	/// </summary>
	void randomWaterMelon()
	{
		float y = Random.Range (-0.34f, 0.45f);
		
		int rNumber = randomNumber();
		
		if (rNumber <= 1) 
		{
			Instantiate (waterMelon.go0, new Vector3 (spawn0.transform.position.x, y, 0), Quaternion.identity);
		} 
		else if (rNumber <= 2) 
		{
			Instantiate (waterMelon.go_0, new Vector3 (spawn_0.transform.position.x, y, 0), Quaternion.identity);
		} 
		else if (rNumber <= 4) 
		{
			Instantiate (waterMelon.go2, new Vector3 (spawnLeft.transform.position.x, y, 0), Quaternion.identity); 
		} 
		else if (rNumber <= 7) 
		{
			Instantiate (waterMelon.go_2, new Vector3 (spawnRight.transform.position.x, y, 0), Quaternion.identity); 
		} 
		else if (rNumber <= 10) 
		{
			Instantiate (waterMelon.go4, new Vector3 (spawnLeft.transform.position.x, y, 0), Quaternion.identity);
		} 
		else if (rNumber <= 13) 
		{
			Instantiate (waterMelon.go_4, new Vector3 (spawnRight.transform.position.x, y, 0), Quaternion.identity); 
		} 
		else if (rNumber <= 16) 
		{
			Instantiate (waterMelon.go6, new Vector3 (spawnLeft.transform.position.x, y, 0), Quaternion.identity);
		} 
		else if (rNumber <= 19) 
		{
			Instantiate (waterMelon.go_6, new Vector3 (spawnRight.transform.position.x, y, 0), Quaternion.identity);
		} 
		else if (rNumber <= 22) 
		{
			Instantiate (waterMelon.go8, new Vector3 (spawnLeft.transform.position.x, y, 0), Quaternion.identity);
		} 
		else if (rNumber <= 25) 
		{
			Instantiate (waterMelon.go_8, new Vector3 (spawnRight.transform.position.x, y, 0), Quaternion.identity);
		} 
		else if (rNumber <= 28) 
		{
			Instantiate (waterMelon.go10, new Vector3 (spawnLeft.transform.position.x, y, 0), Quaternion.identity);
		} 
		else if (rNumber <= 31) 
		{
			Instantiate (waterMelon.go_10, new Vector3 (spawnRight.transform.position.x, y, 0), Quaternion.identity);
		} 
		else if (rNumber <= 34) 
		{
			Instantiate (waterMelon.go12, new Vector3 (spawnLeft.transform.position.x, y, 0), Quaternion.identity);
		} 
		else if (rNumber <= 37) 
		{
			Instantiate (waterMelon.go_12, new Vector3 (spawnRight.transform.position.x, y, 0), Quaternion.identity);
		}
	}
	
	/// <summary>
	/// Toggles between frozen and normal time, and isPause mirrors the current state.
	/// </summary>
	public void pause()
	{
		if(Time.timeScale == 0)
		{
			isPause = false;			
			Time.timeScale = 1f;
		} 
		else
		{
			isPause = true;
			Time.timeScale = 0;
		}		
	}
	public void rePlay()
	{
		playSound(sound.clickSound);
		Application.LoadLevel ("GamePlay");
	}
	public void backHome()
	{
		playSound(sound.clickSound);
		// Index 0 is the first scene in the build list.
		Application.LoadLevel (0);
	}
	public void showWall()
	{
		playSound(sound.clickSound);
		IMobileSdkAdsUnityPlugin.show (ImobileController.SPOTIDFORWALL);
 	}
	/// <summary>
	/// Does nothing unless isHighScore is set; the star effect still shows when PopUpArea is
	/// unassigned.
	/// </summary>
	public void showPopUp()
	{ 
		if(isHighScore)
		{
			ui.starParticle.SetActive(true);
			if(ui.PopUpArea)
			{
				ui.popupScore.text = score.ToString();
				ui.PopUpArea.SetActive(true);
				ui.gameOverArea.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Clearing isHighScore stops Update from reopening the popup. The stored best now equals
	/// score, so Update's strict comparison does not set it again. Since isLoseSound is still true,
	/// the lose clip can then play.
	/// </summary>
	public void closePopUp()
	{
		if(ui.PopUpArea)
		{
			ui.PopUpArea.SetActive(false);
			ui.gameOverArea.SetActive(true);
		}
		isHighScore = false;
	}
	/// <summary>
	/// Same gate as in GameStartManager, but it reads the saved "SoundOn" value instead of a
	/// toggle.
	/// </summary>
	private void playSound(AudioClip ac)
	{
		if (ac && Prefs.GetBool ("SoundOn")) 
		{
			audio.clip = ac;
			audio.Play();
		}
	}
}
