/*
 * Decides and shows the result of a race for a swimmer driven by swim_frnt. Once the static
 * TurnDone is set, a Player touch wins unless an a1 or a2 object reached the trigger first. The
 * opponent checks run regardless of the turn and destroy the assigned opponent object. EnergyLow
 * latches at 10 or less and shows the lose panel. While any flag is set, OnGUI keeps timeScale at
 * 0 and the pause object hidden, and the menu, next and retry buttons restore both before loading
 * a scene.
 */
using UnityEngine;
using System.Collections;
using Facebook;
using System.Collections.Generic;

public class finish_frntstk : MonoBehaviour {

	public GameObject Swimmer;
	public Animator anim;
	public Texture win;
	public Texture lose;
	public GUISkin finish;
	public GUIStyle tryagain;
	public GUIStyle mainmenu;
	public GUIStyle next;
	/// <summary>
	/// Static, so every instance shares it and it survives scene loads; Start clears it each time
	/// the scene begins.
	/// </summary>
	public static bool TurnDone=false;
	public bool wins;
	public bool loses;
	public bool OpponentAhead;
	public EnergyBar energyBar;
	public GameObject pause;
	public GameObject OpponentOne;
	public GameObject OpponentTwo;
	public GUIStyle fshare;
	public bool EnergyLow;
	public string NextLevel;
	public GameObject menuobj;
	
	void Start()
	{
		anim=Swimmer.GetComponent<Animator>();
		TurnDone=false;
		wins=false;
		loses=false;
		OpponentAhead=false;
		// Time.timeScale is global and persists across scene loads, so a scene entered while
		// frozen at 0 starts running again here.
		Time.timeScale=1;
	}
	IEnumerator RetryShare()
	{
		// Waits in real time, so the 4 seconds elapse even though the win panel holds timeScale at
		// 0.
		yield return new WaitForSecondsRealtime(4f);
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
		tryagain=finish.GetStyle("replay");
		mainmenu=finish.GetStyle("menu");
		next=finish.GetStyle("next");
		fshare=finish.GetStyle("facebook");
	}
	void OnTriggerEnter(Collider col)
	{
		if(TurnDone)
		{
			if(col.gameObject.tag=="Player")
			{
				// OpponentAhead is set only by the a1 and a2 checks below, so an earlier opponent
				// touch turns the player's finish into a loss.
				if(!OpponentAhead)
				{
					wins=true;
				}
				else
				{
					loses=true;
				}
				anim.SetInteger("swim", 3);
				Swimmer.GetComponent<swim_frnt>().move=false;
				Swimmer.GetComponent<swim_frnt>().backmove=false;
			}
		}
		if(col.gameObject.tag=="a1")
		{
			OpponentAhead=true;
			Destroy(OpponentOne);
		}
		if(col.gameObject.tag=="a2")
		{
			OpponentAhead=true;
			Destroy(OpponentTwo);
		}
	}
	void OnGUI()
	{
		if (wins) {
			pause.SetActive(false);
			Time.timeScale = 0;
			GUI.DrawTexture (new Rect (0, 0,  Screen.width, Screen.height), win);
			if (GUI.Button (new Rect (Screen.width / 2f + Screen.width / 4, Screen.height / 1.28F, Screen.width / 4.5f, Screen.height / 6), "", mainmenu)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("menu");			
			}
			// This next button is shorter than the menu button. On a screen 720 high it starts
			// near y 590 and is 80 high, against 562.5 and 120 for the menu button.
			if (GUI.Button (new Rect (Screen.width / 16, Screen.height / 1.22F, Screen.width / 4.5f, Screen.height / 9), "", next)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel (NextLevel);
			}
			if (GUI.Button (new Rect (Screen.width / 2.5F, Screen.height / 1.23F, Screen.width / 4f, Screen.height / 10), "",fshare)) {
				if (!FB.IsLoggedIn) {
					// When logged out, FBLogin runs now, and RetryShare tries again after 4 seconds.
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
			if (GUI.Button (new Rect (Screen.width / 2f + Screen.width / 4, Screen.height / 1.28F, Screen.width / 4.5f, Screen.height / 6), "", mainmenu)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("menu");			
			}
			if (GUI.Button (new Rect (Screen.width / 16, Screen.height / 1.28F, Screen.width / 4.5f, Screen.height / 6), "", tryagain)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				// Retry goes through the "loading" scene rather than reloading this one directly.
				Application.LoadLevel ("loading");
			}
		}
		if (EnergyLow) 
		{
			pause.SetActive(false);
			Time.timeScale = 0;
			GUI.DrawTexture (new  Rect (0, 0, Screen.width, Screen.height), lose);
			if (GUI.Button (new Rect (Screen.width / 2f + Screen.width / 4, Screen.height / 1.28F, Screen.width / 4.5f, Screen.height / 6), "", mainmenu)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("menu");			
			}
			if (GUI.Button (new Rect (Screen.width / 16, Screen.height / 1.28F, Screen.width / 4.5f, Screen.height / 6), "", tryagain)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("loading");
			}
		}
	}
}
