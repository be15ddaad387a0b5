/*
 * Drives the main menu: buttons load the mode and level scene, open store pages, and show or hide
 * a quit-confirmation panel, which the Escape key also toggles. Opening the panel shows an ad
 * unless the Removeads preference is nonzero. The Escape path also mutes the AudioListener, and
 * closing the panel restores volume 1 and time scale 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Mainmenu : MonoBehaviour {
	public GameObject levelquitpanel;
	public bool isnativesmall=true;
	// Use this for initialization
	void Start () {
		GoogleMobileAdsDemoScript.Instance.smalldestroy ();
	}
	
	public void onplay()
	{
		// isnativesmall starts true, so the small native ad is requested only on the first press
		// for this component instance.
		if (isnativesmall) {
			GoogleMobileAdsDemoScript.Instance.RequestNativeExpressAdViewsmall();
			isnativesmall=false;
		}
		SceneManager.LoadScene("ModeLevels");
	}
	public void nav()
	{
		
	}
	
	public void onbugygif()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.draveza.real.parking.testcar");
	}
	public void onbikegif()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.draveza.citybicycle.sim");
	}
	public void onrateus()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.draveza.car.stuntsimulator");
	}
	
	public void onyesquit()
	{
		Application.Quit();
	}
	public void onnoquit ()
	{
		levelquitpanel.SetActive(false);
		AudioListener.volume=1.0f;
		Time.timeScale=1f;
	}
	public void onquitpressnew()
	{
		if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
			ConsoliAds.Instance.ShowAd(6); 
		}
		levelquitpanel.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// Both branches test activeSelf, so one Escape press either opens or closes the panel,
		// never both in the same frame.
		if (Input.GetKeyDown (KeyCode.Escape) && levelquitpanel.activeSelf==false) {
			if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(6); 
			}
			levelquitpanel.SetActive(true);
			Time.timeScale=1f;
			AudioListener.volume=0.0f;
		}
		else if (Input.GetKeyDown (KeyCode.Escape) && levelquitpanel.activeSelf==true) {
			levelquitpanel.SetActive(false);
			Time.timeScale=1f;
			AudioListener.volume=1f;
		}
	}
}
