using UnityEngine;

public class animationthretwoone : MonoBehaviour {
	public GameObject hud;
	public GameObject lightsobjects;

	// Use this for initialization
	void Start () {


	}
	/// <summary>
	/// Swaps the light objects for the HUD and changes nothing else.
	/// </summary>
	public void animationsss()
	{
		hud.SetActive (true);
		lightsobjects.SetActive (false);
	}

	
	// Update is called once per frame
	void Update () {
			
	}
}
