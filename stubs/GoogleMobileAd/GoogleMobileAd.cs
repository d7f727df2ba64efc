// Stand-in for the GoogleMobileAd ad plug-in (not the plug-in): no network and no ad content. A banner only
// says whether it is on screen; an interstitial loads at once unless the host part sets noFill, and the
// ones shown are counted for the host part.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleMobileAd
{
	public static bool IsInited { get; private set; }
	public static readonly AdController controller = new AdController();
	/// <summary>Host part: no interstitial is to be had while set.</summary>
	public static bool noFill;
	/// <summary>Host part: how many interstitials were shown.</summary>
	public static int interstitialsShown;
	static bool loaded;

	public static void Init() => IsInited = true;

	public static void LoadInterstitialAd()
	{
		if (noFill) return;
		loaded = true;
		controller.Dispatch("on_interstitial_ad_loaded");
	}

	public static void ShowInterstitialAd()
	{
		if (!loaded) return;
		loaded = false;
		interstitialsShown++;
	}

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) => new GoogleMobileAdBanner();
}

public class AdController
{
	readonly List<(string name, Action handler)> listeners = new List<(string, Action)>();
	public void addEventListener(string eventName, Action handler) => listeners.Add((eventName, handler));
	public void removeEventListener(string eventName, Action handler) => listeners.Remove((eventName, handler));
	internal void Dispatch(string eventName) => listeners.FindAll(l => l.name == eventName).ForEach(l => l.handler());
}

public class GoogleMobileAdBanner
{
	public bool IsLoaded => true;
	public bool IsOnScreen { get; private set; }
	public void Show() => IsOnScreen = true;
	public void Hide() => IsOnScreen = false;
}

public enum GADBannerSize { BANNER }
