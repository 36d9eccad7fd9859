// Stand-ins for the ad services (the Android ad bridge, IronSource interstitials, Facebook native
// ads, the recommended-games panel), which are not rebuilt here: each prints what it is asked.
using System;
using UnityEngine;

public class YAdsController : MonoBehaviour
{
	public static Action action;
	public static int rewardgoldcount = 100;

	public static void ShowInsert(int id, string reason) { Debug.Log("ad insert " + id + " " + reason); }
	public static void ShowFullVideo(int id, string reason) { Debug.Log("ad full video " + id + " " + reason); }

	// The video ends on a later frame, when Android calls back the AndroidCallUnity object.
	public static void ShowVideo(int id, string reason)
	{
		Debug.Log("ad video " + id + " " + reason);
		GameObject.Find("AndroidCallUnity").GetComponent<YAdsController>().Invoke("OnVideoEnd", 0);
	}

	private void OnVideoEnd()
	{
		Debug.Log("ad video ended");
		action?.Invoke();
	}
}

public class AdIronSourcesManager
{
	public static AdIronSourcesManager instance = new AdIronSourcesManager();

	public void ShowInterstitial(Action closed)
	{
		Debug.Log("ad interstitial");
		closed();
	}
}

public class FacebookNativeAds
{
	public void CheckIsLoadAD() { Debug.Log("facebook native ad check"); }
}

public class FacebookNativeManager
{
	public static FacebookNativeManager instance = new FacebookNativeManager();
	public FacebookNativeAds _facebookNativeAds = new FacebookNativeAds();

	public void ResetFacebookNative() { Debug.Log("facebook native ad reset"); }
}

public class AdHighlyRecommented : MonoBehaviour
{
	public void CheckIsShowAdHighlyRecommented(bool isShow) { Debug.Log("recommended games " + isShow); }
}
