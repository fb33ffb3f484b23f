// Stand-in for the Google Play games plug-in: no Google service is reached. It connects at once
// and keeps each leaderboard's best score while the program runs.
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

// The one component of type T, made on demand, and again after a level load.
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	static T one;

	public static T instance
	{
		get
		{
			if (!one)
				one = new GameObject(typeof(T).Name).AddComponent<T>();
			return one;
		}
	}
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public void connect()
	{
		state = GPConnectionState.STATE_CONNECTED;
		Debug.Log("Google Play: connected");
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	static readonly Dictionary<string, long> best = new Dictionary<string, long>();

	public void SubmitScoreById(string leaderboardId, long score)
	{
		long old;
		if (!best.TryGetValue(leaderboardId, out old) || score > old)
			best[leaderboardId] = score;
		Debug.Log("Google Play: score " + score + " submitted to " + leaderboardId);
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		long score;
		best.TryGetValue(leaderboardId, out score);
		Debug.Log("Google Play: leaderboard " + leaderboardId + ", best " + score);
	}
}
