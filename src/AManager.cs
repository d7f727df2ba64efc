/*
 * Drives banner and interstitial ads from a Unity component. Awake initializes the ad plugin,
 * listens for interstitial loads and reuses or creates a banner keyed by scene and object name.
 * Update keeps the banner's visibility in line with the flag that ShowBanner and HideBanner set.
 * Counter shows a loaded interstitial once at least three calls have built up.
 */
using UnityEngine;
using System.Collections.Generic;

public class AManager : MonoBehaviour {
	bool interstitialLoaded;
	GoogleMobileAdBanner banner;

	private int counter = 0;

	public GADBannerSize size = GADBannerSize.BANNER;
	public TextAnchor anchor = TextAnchor.LowerCenter;

	private bool canShow=false;

	void Awake() {
		if(!GoogleMobileAd.IsInited)
			GoogleMobileAd.Init();
		
		GoogleMobileAd.controller.addEventListener(
			"on_interstitial_ad_loaded", OnInterstisialsLoaded
			);

		GoogleMobileAd.LoadInterstitialAd();

		// The dictionary is static, so a banner created earlier under the same key is reused
		// rather than created again.
		if(registerdBanners.ContainsKey(sceneBannerId)){
			banner = (GoogleMobileAdBanner)registerdBanners[sceneBannerId];
		}else {
			banner = GoogleMobileAd.CreateAdBanner(anchor, size);
			registerdBanners.Add(sceneBannerId, banner);
		}
	}

	void OnDestroy() {
		GoogleMobileAd.controller.removeEventListener(
			"on_interstitial_ad_loaded", OnInterstisialsLoaded
			);
	}

	private static Dictionary<string, GoogleMobileAdBanner> _registerdBanners = null;

	public static Dictionary<string, GoogleMobileAdBanner> registerdBanners
	{  
		get
		{
			
			if (_registerdBanners == null)
			{
				_registerdBanners = new Dictionary<string, GoogleMobileAdBanner>();
			}
			
			return _registerdBanners;
		}
	}
	// Update is called once per frame
	public void Update () {
		if (!interstitialLoaded) {
			GoogleMobileAd.LoadInterstitialAd();
		}

		// Each call fires only on a mismatch between flag and screen state.
		if(banner.IsLoaded && !banner.IsOnScreen && canShow)  {
			banner.Show();
		}else if(banner.IsLoaded && banner.IsOnScreen && !canShow) {
			banner.Hide();
		}
	}

	void OnInterstisialsLoaded(){
		interstitialLoaded = true;
	}
	
	public void ShowBanner(){
		canShow=true;
	}

	public void HideBanner(){	
		canShow=false;
	}

	public void Counter(){
		counter++;
		// Calls one and two do nothing; the third shows and resets if loaded, otherwise the count
		// keeps growing until a load arrives.
		if(counter>2 && interstitialLoaded){
			counter=0;
			GoogleMobileAd.ShowInterstitialAd();
			interstitialLoaded=false;
		}
	}
	
	public string sceneBannerId
	{
		// Scene "Menu" and object "Ads" give "Menu_Ads".
		get{ return Application.loadedLevelName + "_" +gameObject.name; }
	}
}
