/*
 * Car-selection screen where a static index walks the Cars array, showing one car at a time and
 * refreshing the price label and button states through Carinfo. Awake sets a static Instance so
 * other scripts can reach it. onplay shows a loading object, and five seconds later play loads the
 * levelone scene. The best score saved under the highscores preference is read once in Start and
 * written to the score label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class carshowroom : MonoBehaviour {
	public static carshowroom Instance{ get{ return instance;}}
	
	private static carshowroom instance;
	public GameObject[] Cars;
	public static int carindex;
	[SerializeField]
	private Text price;
	[SerializeField]private int[] carprice;
	public GameObject lockbtn;
	public GameObject Playbtn;
	public GameObject buybtn;
	public GameObject isloading;
	public Text score;
	float highScores;
	// Use this for initialization
	void Awake () {
		instance=this;

	}
	void Start () {
		// Start resets the static index to 0 on each scene load without toggling any car object,
		// so Carinfo describes car 0 whatever was viewed before.
		carindex = 0;
		highScores = PlayerPrefs.GetFloat ("highscores", 0);
		lockbtn.SetActive (false);
		buybtn.SetActive (false);
		Carinfo ();
	}
	public void ButtonClick (string btnname)
	{
		
	}
	
	void Carinfo()
	{
		// Indices above 3 match no case, which leaves the label and buttons as they were.
		switch(carindex)
		{
		case 0:
			price.text="Free";
			if(PlayerPrefs.GetInt("carpurchased",0)>=0)				
			{
				Playbtn.SetActive(true);
				lockbtn.SetActive(false);
				buybtn.SetActive(false);
			}
			break;
		case 1:
			price.text="4500";
			if(PlayerPrefs.GetInt("car1purchased",0)==1)
				
			{
				Playbtn.SetActive(true);
				lockbtn.SetActive(false);
				buybtn.SetActive(false);
			}
			else
			{
				Playbtn.SetActive(true);
				lockbtn.SetActive(false);
				buybtn.SetActive(false);
			}
			break;
		case 2:
			price.text="6500";
			if(PlayerPrefs.GetInt("car2purchased",0)==1)
				
			{
				Playbtn.SetActive(true);
				lockbtn.SetActive(false);
				buybtn.SetActive(false);
			}
			else
			{
				Playbtn.SetActive(true);
				lockbtn.SetActive(false);
				buybtn.SetActive(false);
			}
			break;
		case 3:
			price.text="8500";
			if(PlayerPrefs.GetInt("car3purchased",0)==1)
				
			{
				Playbtn.SetActive(true);
				lockbtn.SetActive(false);
				buybtn.SetActive(false);
			}
			else
			{
				Playbtn.SetActive(true);
				lockbtn.SetActive(false);
				buybtn.SetActive(false);
			}
			break;
			
			
			
		}
	}
	
	public void showNext()
	{
		carindex++;
		print (carindex);
		// Wraps past the end: with 4 cars, index 3 plus one becomes 4, which is greater than 3, so
		// it returns to 0.
		if(carindex>Cars.Length-1)
		{
			carindex=0;
		}
		for(int i=0;i<=Cars.Length-1;i++)
		{
			Cars[i].SetActive(false);
		}
		Cars [carindex].SetActive (true);
		Carinfo();
		
	}
	
	public void showPrevious()
	{
		carindex--;
		// Wraps below zero to the last car: 0 minus one becomes Cars.Length-1.
		if(carindex<0)
		{
			carindex=Cars.Length-1;
		}
		for(int i=0;i<=Cars.Length-1;i++)
		{
			Cars[i].SetActive(false);
		}
		Cars [carindex].SetActive (true);
		
		Carinfo();
		
		
		
	}
	public void onplay()
	{
	
		isloading.SetActive (true);

		Time.timeScale = 1f;
		Invoke ("play", 5f);
	}
	public void play()
	{
		Application.LoadLevel ("levelone");
		Time.timeScale = 1f;
		Invoke ("play",3f);
	}
	public void pla()
	{
		isloading.SetActive (false);
	}
	public void onplayback()
	{
		Application.LoadLevel ("modelevels");
	}
	public void onbackfromcarselections()
	{
		
		Application.LoadLevel ("modelevels");


	}

	// Update is called once per frame
	void Update () {
		score.text = highScores.ToString ("f0");
	}
}
