/*
 * Shows the result of a stunt level when the player reaches this trigger. The outcome comes from
 * the static StuntOutcome, which Start resets to 0. A value of 1 shows the win panel and 0 the
 * lose panel. The win panel plays the player's stunt animation without freezing time, while the
 * lose panel holds timeScale at 0. Buttons draw the assigned textures with GUIStyle.none instead
 * of skin styles.
 */
using UnityEngine;
using System.Collections;
using Facebook;
using System.Collections.Generic;

public class finish_stunt : MonoBehaviour {
	
	public GameObject Swimmer;
	public Animator anim;
	public Texture win;
	public Texture lose;
	public Texture tryagain;
	public Texture mainmenu;
	public Texture next;
	public static bool frntstk=false;
	public bool wins;
	public bool loses;
	public bool OpponentAhead;
	public EnergyBar energyBar;
	public GameObject pause;
	public GameObject OpponentOne;
	public GameObject OpponentTwo;
	public Texture fshare;
	public bool EnergyLow;
	public string NextLevel;
	public GameObject menuobj;
	public GameObject player;
	/// <summary>
	/// Static, so code outside this class can set it before the player arrives. Any value other
	/// than 0 or 1 leaves both panels hidden.
	/// </summary>
	public static int StuntOutcome;
	
	void Start()
	{
		Time.timeScale=1;
		anim=Swimmer.GetComponent<Animator>();
		wins=false;
		loses=false;
		OpponentAhead=false;
		Time.timeScale=1;
		StuntOutcome=0;
	}
	IEnumerator RetryShare()
	{
		// This is a scaled wait. It completes because the win panel, the only place that starts
		// this coroutine, does not set timeScale to 0.
		yield return new WaitForSeconds(4f);
		if (!FB.IsLoggedIn) {
			menuobj.GetComponent<share>().FBLogin();
		} else {
			menuobj.GetComponent<share>().Brag();
		}
	}
	void Update()
	{
		if(energyBar.valueCurrent<=10)
		{
			EnergyLow=true;
		}
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag=="Player")
		{
			if(StuntOutcome==1)
			{
				wins=true;
			}
			else if(StuntOutcome==0)
			{
				loses=true;
			}
		}
	}
	
	void OnGUI()
	{
		if (wins) {
			pause.SetActive(false);
			// Uses the separate player object's Animator, not the anim field taken from Swimmer in
			// Start.
			player.GetComponent<Animator>().SetInteger("stunt",1);
			GUI.DrawTexture (new Rect (0, 0,  Screen.width, Screen.height), win);
			if (GUI.Button (new Rect (Screen.width / 2f + Screen.width / 4, Screen.height / 1.22F, Screen.width / 4.5f, Screen.height / 9), mainmenu, GUIStyle.none)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("menu");			
			}
			if (GUI.Button (new Rect (Screen.width / 16, Screen.height / 1.22F, Screen.width / 4.5f, Screen.height / 9), next, GUIStyle.none)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel (NextLevel);
			}
			if (GUI.Button (new Rect (Screen.width / 2.5F, Screen.height / 1.23F, Screen.width / 4f, Screen.height / 10), fshare,GUIStyle.none)) {
				if (!FB.IsLoggedIn) {
					StartCoroutine (RetryShare());
					menuobj.GetComponent<share>().FBLogin();
				} else {
					menuobj.GetComponent<share>().Brag();
				}
			}
		}
		if (loses) 
		{
			pause.SetActive(false);
			Time.timeScale = 0;
			GUI.DrawTexture (new  Rect (0, 0, Screen.width, Screen.height), lose);
			if (GUI.Button (new Rect (Screen.width / 2f + Screen.width / 4, Screen.height / 1.22F, Screen.width / 4.5f, Screen.height / 6), mainmenu, GUIStyle.none)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("menu");			
			}
			if (GUI.Button (new Rect (Screen.width / 16, Screen.height / 1.22F, Screen.width / 4.5f, Screen.height / 6), tryagain, GUIStyle.none)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				// Retry loads level7 directly, with no loading scene in between.
				Application.LoadLevel ("level7");
			}
		}
	}
}
