/*
 * Mode and level selection screen. Buttons switch between the mode panel and the free-mode and
 * time-mode level panels, and save the chosen mode in the GameMode preference. A level button
 * records its number in the static levelselected and then loads the Carselections scene. Awake
 * sets a static Instance for other scripts. Start shows the mode panel and makes level buttons
 * interactable up to the counts saved under Unlocked1 and Unlocked2. Ads are shown before leaving
 * the scene unless the Removeads preference is nonzero, and the large or small banner views are
 * destroyed as panels change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class levelselection : MonoBehaviour {
	
	public static levelselection Instance{ get{ return instance;}}
	
	private static levelselection instance;
	// Use this for initialization
	void Awake () {
		instance=this;
		
	}
	public GameObject levelselectionssobj;
	public GameObject levelselectionssobjtwo;
	/// <summary>
	/// The field is static, so it outlives scene loads, and the finish trigger reads it to choose
	/// which particle effect to enable. It holds 7 until a level button sets it.
	/// </summary>
	public static int levelselected=7;
	// Use this for initialization
	void Start () {
		modemainpanel.SetActive (true);
		freepanellevels.SetActive (false);
		timepanellevels.SetActive (false);
		
		// The loop is inclusive: a stored Unlocked1 of 2 enables children 0, 1 and 2. With no key
		// saved, GetInt returns 0, so only child 0 is enabled here, and other buttons keep the
		// state set in the scene.
		for(int i=0;i<=PlayerPrefs.GetInt("Unlocked1");i++)
			levelselectionssobj.transform.GetChild (i).GetComponent<Button> ().interactable = true;
		for(int i=0;i<=PlayerPrefs.GetInt("Unlocked2");i++)
			levelselectionssobjtwo.transform.GetChild (i).GetComponent<Button> ().interactable = true;
		

	}
	public GameObject modemainpanel;
	public GameObject freepanellevels;
	public GameObject timepanellevels;
	public GameObject unLock2;
	public GameObject unLock3;
	public GameObject unLock4;
	public GameObject unLock5;
	public GameObject unLock6;
	public GameObject unLock7;
	public GameObject unLock8;
	public GameObject unLock9;
	public GameObject unLock10;
	public GameObject unLock11;
	public GameObject unLock12;
	public GameObject unLock13;
	public GameObject unLock14;
	public GameObject unLock15;
	public GameObject unLock16;
	public GameObject unLock17;
	public GameObject unLock18;
	public GameObject unLock19;
	public void onbackfrommodestomain()
	{
		if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(2); 
			}
		GoogleMobileAdsDemoScript.Instance.largedestroy ();
		Application.LoadLevel ("Mainmenu");
		Time.timeScale = 1f;
		
	}
	public void ButtonClick(string btnname)
	{
		// The mode and back checks are separate ifs from the numbered level chain, so each is
		// tested on its own. A name that matches none of them does nothing.
		if(btnname=="freemodebtn")
		{
			GoogleMobileAdsDemoScript.Instance.largedestroy ();
			PlayerPrefs.SetInt("GameMode",1);
			freepanellevels.SetActive(true);
			modemainpanel.SetActive(false);
			timepanellevels.SetActive(false);
			
		}
		if(btnname=="timemodebtn")
		{
			GoogleMobileAdsDemoScript.Instance.largedestroy ();
			PlayerPrefs.SetInt("GameMode",2);
			freepanellevels.SetActive(false);
			timepanellevels.SetActive(true);
			modemainpanel.SetActive(false);
			
		}
		if(btnname=="backbtn")
		{
			modemainpanel.SetActive(true);
			freepanellevels.SetActive(false);
			timepanellevels.SetActive(false);
			GoogleMobileAdsDemoScript.Instance.smalldestroy ();
		}
		if(btnname=="1")
		{
			if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(0); 
			}
			// LoadLevel completes on a later frame, so the levelselected value set just after this
			// call is already in place when the next scene starts.
			Application.LoadLevel("Carselections");
			levelselected=1;
			Time.timeScale=1f;
		}
		else if (btnname=="2")
		{
			if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(0); 
			}
			Application.LoadLevel("Carselections");
			levelselected=2;
			Time.timeScale=1f;
			
		}
		else if (btnname=="3")
		{
			if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(0); 
			}
			Application.LoadLevel("Carselections");
			levelselected=3;
			Time.timeScale=1f;
			
		}
		else if (btnname=="4")
		{
			if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(0); 
			}
			Application.LoadLevel("Carselections");
			levelselected=4;
			Time.timeScale=1f;
			
		}
		else if (btnname=="5")
		{
			if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(0); 
			}
			Application.LoadLevel("Carselections");
			levelselected=5;
			Time.timeScale=1f;
			
		}
		else if (btnname=="6")
		{
			if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(0); 
			}
			Application.LoadLevel("Carselections");
			levelselected=6;
			Time.timeScale=1f;
			
		}
		else if (btnname=="7")
		{
			if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(0); 
			}
			Application.LoadLevel("Carselections");
			levelselected=7;
			Time.timeScale=1f;
			
		}
		else if (btnname=="8")
		{
			if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(0); 
			}
			Application.LoadLevel("Carselections");
			levelselected=8;
			Time.timeScale=1f;
			
		}
		else if (btnname=="9")
		{
			if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(0); 
			}
			Application.LoadLevel("Carselections");
			levelselected=9;
			Time.timeScale=1f;
			
		}
		else if (btnname=="10")
		{
			if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
				ConsoliAds.Instance.ShowAd(0); 
			}
			Application.LoadLevel("Carselections");
			levelselected=10;
			Time.timeScale=1f;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
