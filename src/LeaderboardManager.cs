/*
 * When the scene starts, submits the saved best score to one Google Play leaderboard, and shows
 * that leaderboard when asked.
 */
using UnityEngine;

public class LeaderboardManager : MonoBehaviour {
	
	private string androidLeaderBoardID = "YOUR_LEADERBOARD_ID";
	
	
	// Use this for initialization
	void Start () 
	{	
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) 
		{
			// The best score is stored as a float; the cast to long drops the fraction, which is
			// zero because the value comes from an int score.
			SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(androidLeaderBoardID, (long)PlayerPrefs.GetFloat("Score"));
		} 
		else 
		{
			// When not yet connected, calls connect first, then submits the same score.
			SA_Singleton<GooglePlayConnection>.instance.connect();
			SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(androidLeaderBoardID, (long)PlayerPrefs.GetFloat("Score"));
		}
	}
	
	public void leaderboard()
	{
		SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(androidLeaderBoardID);
	}
}
