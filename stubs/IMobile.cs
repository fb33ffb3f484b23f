// Stand-in for the i-mobile ad plug-in: no ad network is reached, each call prints its spot or view.
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { IMOBILE_SDK_ADS_AD_TYPE_BANNER }
	public enum AdAlignPosition { IMOBILE_SDK_ADS_ALIGN_POSITION_CENTER }
	public enum AdValignPosition { IMOBILE_SDK_ADS_VALIGN_POSITION_TOP }

	static int views;

	public static void registerFullScreen(string publisherId, string mediaId, string spotId)
	{
		Debug.Log("i-mobile: full-screen spot " + spotId + " registered");
	}

	public static void registerInline(string publisherId, string mediaId, string spotId)
	{
		Debug.Log("i-mobile: inline spot " + spotId + " registered");
	}

	public static void start(string spotId)
	{
		Debug.Log("i-mobile: spot " + spotId + " started");
	}

	// A full-screen or wall spot.
	public static void show(string spotId)
	{
		Debug.Log("i-mobile: spot " + spotId + " shown");
	}

	public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign)
	{
		views++;
		Debug.Log("i-mobile: spot " + spotId + " shown in view " + views + " at " + align + " " + valign);
		return views;
	}

	public static void setVisibility(int adViewId, bool visible)
	{
		Debug.Log("i-mobile: view " + adViewId + (visible ? " shown" : " hidden"));
	}
}

[System.Serializable]
public class IMobileIconParams { }
