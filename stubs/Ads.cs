// Stand-ins for the two ad SDKs, which are not on these machines: each call prints one line that names it
// and its argument, and shows no ad.
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance { get; } = new ConsoliAds();
	public void ShowAd(int id) { Debug.Log("ConsoliAds.ShowAd(" + id + ")"); }
	public void levelfailed() { Debug.Log("ConsoliAds.levelfailed()"); }
	public void levelpaused() { Debug.Log("ConsoliAds.levelpaused()"); }
}

public class GoogleMobileAdsDemoScript
{
	public static GoogleMobileAdsDemoScript Instance { get; } = new GoogleMobileAdsDemoScript();
	public void RequestNativeExpressAdViewsmall() { Debug.Log("GoogleMobileAdsDemoScript.RequestNativeExpressAdViewsmall()"); }
	public void RequestNativeExpressAdViewlarge() { Debug.Log("GoogleMobileAdsDemoScript.RequestNativeExpressAdViewlarge()"); }
	public void smalldestroy() { Debug.Log("GoogleMobileAdsDemoScript.smalldestroy()"); }
	public void largedestroy() { Debug.Log("GoogleMobileAdsDemoScript.largedestroy()"); }
}
