/*
 * In Awake, registers three i-mobile ad spots (two full-screen, one inline banner), starts each
 * one, then shows the banner. The spot ids are public constants. GameStartManager and WaterManager
 * show the full-screen and wall spots by id, so they rely on this Awake having registered them.
 * The banner's handle is kept in the static adView, which both hide methods pass to setVisibility.
 */
using UnityEngine;

public class ImobileController : MonoBehaviour {

	public const string PUBLISHERID = "YOUR_PUBLISHER_ID";
	public const string MEDIAID = "YOUR_MEDIA_ID";
	public const string SPOTIDFORFULL = "YOUR_FULL_SPOT_ID";
	public const string SPOTIDFORBANNER = "YOUR_BANNER_SPOT_ID";
	public const string SPOTIDFORWALL = "YOUR_WALL_SPOT_ID";
	
	public IMobileIconParams iconParams;
	
	/// <summary>
	/// Static handle returned by showBanner; setVisibility needs it to hide that banner later.
	/// </summary>
	public static int adView;
	public static int adIcon;
	
	/// <summary>
	/// Registration comes first, then start for each spot, then showBanner, which needs the banner
	/// spot to be registered and started.
	/// </summary>
	void Awake(){
		//FULL//
		IMobileSdkAdsUnityPlugin.registerFullScreen(PUBLISHERID, MEDIAID, SPOTIDFORFULL);
		
		//BANNER//
		IMobileSdkAdsUnityPlugin.registerInline(PUBLISHERID, MEDIAID, SPOTIDFORBANNER);
		
		//WALL//
		IMobileSdkAdsUnityPlugin.registerFullScreen(PUBLISHERID, MEDIAID, SPOTIDFORWALL);
		
		//初期化//
		IMobileSdkAdsUnityPlugin.start(SPOTIDFORFULL);
		IMobileSdkAdsUnityPlugin.start(SPOTIDFORBANNER);
		IMobileSdkAdsUnityPlugin.start(SPOTIDFORWALL);
		showBanner();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void showFull(){
		IMobileSdkAdsUnityPlugin.show(SPOTIDFORFULL);
	}
	
	public void showIcon(){
	}
	
	public void showBanner(){
		
			// Shows a banner-type ad, centered horizontally at the top of the screen; the returned
			// id is what setVisibility takes.
			adView = IMobileSdkAdsUnityPlugin.show(SPOTIDFORBANNER, IMobileSdkAdsUnityPlugin.AdType.IMOBILE_SDK_ADS_AD_TYPE_BANNER, 
		                                   	IMobileSdkAdsUnityPlugin.AdAlignPosition.IMOBILE_SDK_ADS_ALIGN_POSITION_CENTER,
		                                    IMobileSdkAdsUnityPlugin.AdValignPosition.IMOBILE_SDK_ADS_VALIGN_POSITION_TOP);
		
	}
	public void hideIconAndBanner(){
		IMobileSdkAdsUnityPlugin.setVisibility(adView, false);
	}
	
	public void hideBanner(){
		IMobileSdkAdsUnityPlugin.setVisibility(adView, false);
	}
}
