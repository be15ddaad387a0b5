/*
 * Level-finish trigger. When an object tagged playernew enters it, it sets the static completion
 * flag, plays the finish sound, and adds 1000 to the stored highscores value. It then tells
 * Gamemanager to run its level-complete step and enables the particle object that matches
 * levelselection.levelselected (1 to 10). Start clears the flag and the static score, loads the
 * stored high score and hides all ten particle objects.
 */
using UnityEngine;
using UnityEngine.UI;
public class collisionlvlcomplete : MonoBehaviour {
	public static bool levelcompltebool=false;
	public AudioClip levelcompltesound;
	public AudioSource soundsource;
	public AudioClip levelcompltesoundfire;
	public AudioSource soundsourcetwo;
	public GameObject particleslvlone;
	public GameObject particleslvltwo;
	public GameObject particleslvlthree;
	public GameObject particleslvlfour;
	public GameObject particleslvlfive;
	public GameObject particleslvlsix;
	public GameObject particleslvlseven;

	public GameObject particleslvleight;
	public GameObject particleslvlnine;
	public GameObject particleslvlten;
	public static float scores;
	float highScores;
	// Use this for initialization
	
	void Start () {
		print (GameObject.FindGameObjectWithTag ("playernew").name);
			levelcompltebool = false;
			highScores = PlayerPrefs.GetFloat ("highscores",0);
			scores = 0f;

		particleslvlone.SetActive (false);
		particleslvltwo.SetActive (false);
		particleslvlthree.SetActive (false);
		particleslvlfour.SetActive (false);
		particleslvlfive.SetActive (false);
		particleslvlsix.SetActive (false);
		particleslvlseven.SetActive (false);
		particleslvleight.SetActive (false);
		particleslvlnine.SetActive (false);
		particleslvlten.SetActive (false);
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag=="playernew") 
		{
			
			levelcompltebool=true;
			soundsource.clip=levelcompltesoundfire;
			soundsource.Play();
			// Destroy takes effect at the end of the frame, so the rest of this handler still
			// runs. Because the trigger object is gone afterwards, completion fires once per
			// level.
			Destroy(this.gameObject);
			// Adds to the value read in Start: a stored 2500 becomes 3500, which is saved at once.
			highScores += 1000f;
			PlayerPrefs.SetFloat ("highscores", highScores);
			Gamemanager.Instance.onlevelcomplteinvoke();
			// A levelselected outside 1 to 10 enables no particles.
			if(levelselection.levelselected==1){
				particleslvlone.SetActive (true);}
			else if(levelselection.levelselected==2){
				particleslvltwo.SetActive (true);}
			else if(levelselection.levelselected==3){
				particleslvlthree.SetActive (true);}
			else if(levelselection.levelselected==4){
				particleslvlfour.SetActive (true);}
			else if(levelselection.levelselected==5){
				particleslvlfive.SetActive (true);}
			else if(levelselection.levelselected==6){
				particleslvlsix.SetActive (true);}
			else if(levelselection.levelselected==7){
				particleslvlseven.SetActive (true);}
			else if(levelselection.levelselected==8){
				particleslvleight.SetActive (true);}
			else if(levelselection.levelselected==9){
				particleslvlnine.SetActive (true);}
			else if(levelselection.levelselected==10){
				particleslvlten.SetActive (true);}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
