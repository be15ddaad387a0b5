/*
 * Runs a single level of a driving game. Awake activates the chosen car and publishes the static
 * instance. Start moves the player to the level's start point and sets up the panels and the
 * countdown for the selected mode. Update counts down in mode 2 and fails the level when time runs
 * out. Button handlers switch panels and change Time.timeScale. Pause, complete and fail share the
 * islargenative flag with onresume, which swaps the large and small native ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gamemanager : MonoBehaviour
{
	private static Gamemanager instance;
	#region Variables
	public GameObject[] Cars;
	public GameObject pausepanel;
		public GameObject completepanel;
	public GameObject failpanel;
	public GameObject instructionpanel;
	private string timeString;
	public float timermain;
	public Text timermaintext;
	public GameObject particlesnitro;
	public GameObject Timermodeobject;
	public GameObject cylindertimeobjects;
	public Transform Playernw;
	public GameObject positionplayer;
	public GameObject nitroboostimg;
	public bool reseeet=true;
	public bool islargenative = true;
	#endregion
	public static Gamemanager Instance
	{
		get { return instance; }
	}
	void Awake ()
	{
		instance = this;

		// The car at carshowroom.carindex is activated when "carpurchased" is 0, or else when any
		// of the three later purchase flags is 1; otherwise no car is activated here.
		if (PlayerPrefs.GetInt ("carpurchased", 0) == 0) {
			Cars [carshowroom.carindex].SetActive (true);
		} else if (PlayerPrefs.GetInt ("car1purchased", 0) == 1) {
			Cars [carshowroom.carindex].SetActive (true);
		} else if (PlayerPrefs.GetInt ("car2purchased", 0) == 1) {
			Cars [carshowroom.carindex].SetActive (true);
		} else if (PlayerPrefs.GetInt ("car3purchased", 0) == 1) {
			Cars [carshowroom.carindex].SetActive (true);
		}
	}
	void Start ()
	{
        print(GameObject.FindGameObjectWithTag("playernew").name);
        particlesnitro.SetActive (false);
        nitroboostimg.SetActive(false);
        Playernw = GameObject.FindGameObjectWithTag("Player").transform;

        // Start points are children of positionplayer in level order, and levels count from 1, so
        // level 1 uses child 0.
        Playernw.transform.position = positionplayer.transform.GetChild(levelselection.levelselected - 1).position;
        Playernw.transform.rotation = positionplayer.transform.GetChild(levelselection.levelselected - 1).rotation;
		if (PlayerPrefs.GetInt ("GameMode", 0) == 2) {



			// Time limits in seconds per level; a level outside 1 to 10 keeps the timermain value
			// set on the object.
			if (levelselection.levelselected == 1) {
				timermain = 15;
			} else if (levelselection.levelselected == 2) {
				timermain = 15;
			} else if (levelselection.levelselected == 3) {
				timermain = 30;
			}else if (levelselection.levelselected == 4) {
				timermain = 15;
			}else if (levelselection.levelselected == 5) {
				timermain = 20;
			}else if (levelselection.levelselected == 6) {
				timermain = 25;
			}else if (levelselection.levelselected == 7) {
				timermain = 30;
			}else if (levelselection.levelselected == 8) {
				timermain = 30;
			}else if (levelselection.levelselected == 9) {
				timermain = 30;
			}else if (levelselection.levelselected == 10) {
				timermain = 30;
			}
		}
		if (PlayerPrefs.GetInt ("GameMode", 0) == 1) {
			Debug.Log ("Mode one is selected yra");
			Timermodeobject.SetActive (false);
			cylindertimeobjects.SetActive (false);
			Time.timeScale = 1;
		}
		if (PlayerPrefs.GetInt ("GameMode", 0) == 2) {
			Time.timeScale=1;
			Timermodeobject.SetActive (true);
			cylindertimeobjects.SetActive (true);
			Debug.Log ("Mode two is selected yra");
		}
        pausepanel.SetActive (false);
		completepanel.SetActive (false);

		failpanel.SetActive (false);


	}

	/// <summary>
	/// Splits whole seconds into minutes and seconds and zero-pads each part below 10, e.g. 75
	/// gives "01:15" and 605 gives "10:05".
	/// </summary>
	public string GetTimeString (int timeTkn)
	{
		var _Mins = timeTkn / 60;
		var _Secs = timeTkn % 60;
		if (_Secs < 10 && _Mins < 10) {
			timeString = "0" + _Mins.ToString () + ":0" + _Secs.ToString ();
		} else if (_Secs > 9 && _Mins < 10) {
			timeString = "0" + _Mins.ToString () + ":" + _Secs.ToString ();
		} else if (_Secs < 10 && _Mins > 9) {
			timeString = _Mins.ToString () + ":0" + _Secs.ToString ();
		} else {
			timeString = _Mins.ToString () + ":" + _Secs.ToString ();
		}
		return timeString;
	}

	public void onstoptimer ()
	{
		timermain = 0;
	}

	public void okbtnplayinstrcutn()
	{
		instructionpanel.SetActive (false);
		Time.timeScale = 1f;
	}
	public void onnext()
	{
		Time.timeScale = 1f;
		Application.LoadLevel ("ModeLevels");
	}

	public void onlevelcomplteinvoke()
	{
		// Invoke waits in scaled time, so the 4-second delay depends on Time.timeScale when this
		// is called.
		Invoke ("onlevelcomplete", 4);
	}
	public void onlevelcomplete ()
	{
		

        // The unlock record is kept per mode, e.g. "Unlocked2", and only moves up: replaying an
        // earlier level never lowers it.
        if(levelselection.levelselected > PlayerPrefs.GetInt("Unlocked" + PlayerPrefs.GetInt("GameMode")))
        {
            PlayerPrefs.SetInt("Unlocked" + PlayerPrefs.GetInt("GameMode"), levelselection.levelselected);
        }
		completepanel.SetActive (true);
		// Half speed keeps the scene moving behind the complete panel rather than freezing it.
		Time.timeScale = 0.5f;
		if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
			ConsoliAds.Instance.ShowAd (4);
            // islargenative stops the large ad being requested again until onresume sets the flag
            // back to true.
            if(islargenative)
            {
                GoogleMobileAdsDemoScript.Instance.RequestNativeExpressAdViewlarge();
                GoogleMobileAdsDemoScript.Instance.smalldestroy();
                islargenative = false;
            }
             
		}
	}
	public void onlevelfailinvoke()
	{
		failpanel.SetActive (true);
		// The near-zero scale almost halts the game behind the fail panel.
		Time.timeScale = 0.00001f;
	}
	public void onlevelfail()
	{
		// Only the ad calls happen here; Update shows the fail panel separately through
		// onlevelfailinvoke.
		if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
			
			ConsoliAds.Instance.levelfailed();
			if(islargenative)
			{
			GoogleMobileAdsDemoScript.Instance.RequestNativeExpressAdViewlarge();
			GoogleMobileAdsDemoScript.Instance.smalldestroy();
			islargenative = false;
			}
	}
    
	}
	public void onrestart()
	{
		Time.timeScale = 1f;
		Application.LoadLevel (Application.loadedLevel);
		// reseeet lets this ad swap run at most once while it stays false.
		if (reseeet) {
			GoogleMobileAdsDemoScript.Instance.largedestroy ();
			GoogleMobileAdsDemoScript.Instance.RequestNativeExpressAdViewsmall ();
			reseeet = false;
		}
	}
	public void onmainmenu()
	{
		Application.LoadLevel (0);
		Time.timeScale = 1f;
		GoogleMobileAdsDemoScript.Instance.smalldestroy();
		GoogleMobileAdsDemoScript.Instance.largedestroy();
	}
   public void onpause()
	{
		pausepanel.SetActive (true);
		Time.timeScale = 0.00001f;
		if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
			// When the large ad is already shown, the pause panel still appears but no ad call is
			// made.
			if (islargenative) {
			GoogleMobileAdsDemoScript.Instance.RequestNativeExpressAdViewlarge();
			GoogleMobileAdsDemoScript.Instance.smalldestroy();
				ConsoliAds.Instance.levelpaused ();
			islargenative = false;
	}
}
   }
	public void onresume()
	{
		// Resetting islargenative lets the next pause, fail or complete request the large ad
		// again.
		GoogleMobileAdsDemoScript.Instance.largedestroy ();
		islargenative = true;
		GoogleMobileAdsDemoScript.Instance.RequestNativeExpressAdViewsmall ();
		pausepanel.SetActive (false);
		Time.timeScale = 1f;
	}
	void Update ()
	{
		if (PlayerPrefs.GetInt ("GameMode", 0) == 2 && collisionlvlcomplete.levelcompltebool==false) {
			// The countdown stops once collisionlvlcomplete.levelcompltebool is true.
			timermain -= Time.deltaTime;
		}
		if(PlayerPrefs.GetInt("GameMode",0)==2)
		{

			if(timermain<=0 && collisionlvlcomplete.levelcompltebool==false)
			{
				// The panel appears 0.2 s later, but the ad calls in onlevelfail run at once.
				// Setting timermain to 10000 keeps this block from firing again on the next frame.
				Invoke ("onlevelfailinvoke", 0.2f);
                    onlevelfail();
				timermain=10000;
			}
		
		}

		timermaintext.text = string.Format ("{00:00}", timermain);
		// The cast truncates, e.g. 14.7 shows as "00:14".
		timermaintext.text = GetTimeString ((int)timermain);

	}
}
