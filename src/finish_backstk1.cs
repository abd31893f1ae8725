/*
 * Decides and shows the result of a race. A Player entering this trigger after TurnDone wins
 * unless an ai1 or ai2 object entered first, and either way it stops the swimmer's swim_back
 * movement. Update latches EnergyLow once the energy bar is at 10 or less, and that flag also
 * shows the lose screen. While any result flag is set, OnGUI freezes time and hides the pause
 * object on every GUI call. The menu, next and retry buttons undo both before loading a scene.
 */
using UnityEngine;
using System.Collections;
using Facebook;
using System.Collections.Generic;

public class finish_backstk1 : MonoBehaviour {

	public GameObject Swimmer;
	public Animator anim;
	public Texture win;
	public Texture lose;
	public GUISkin finish;
	public GUIStyle tryagain;
	public GUIStyle mainmenu;
	public GUIStyle next;
	
	/// <summary>
	/// Static, so dive1 can set it at the turn. Start clears it, so a replayed race needs the turn
	/// again before the Player branch of OnTriggerEnter opens.
	/// </summary>
	public static bool TurnDone=false;
	public bool wins;
	public bool loses;
	public bool OpponentAhead;
	public EnergyBar energyBar;
	public GameObject pause;
	public GameObject OpponentOne;
	public GameObject OpponentTwo;
	public bool EnergyLow;
	public GUIStyle fshare;
	public string NextLevel;
	public GameObject menuobj;
	
	void Start()
	{
		anim=Swimmer.GetComponent<Animator>();
		TurnDone=false;
		wins=false;
		loses=false;
		OpponentAhead=false;
	}
	
	/// <summary>
	/// The wait is in real time, so the 4 seconds still pass while OnGUI holds timeScale at 0.
	/// Afterwards it tries the login again, or brags if the login has succeeded.
	/// </summary>
	IEnumerator RetryShare()
	{
		yield return new WaitForSecondsRealtime(4f);
		if (!FB.IsLoggedIn) {
			menuobj.GetComponent<share>().FBLogin();
		} else {
			menuobj.GetComponent<share>().Brag();
		}
	}
	
	void Update()
	{
		// The test is inclusive: a value of 10 sets the flag and 11 does not. Nothing here clears
		// it, so refilling energy later leaves the lose panel up.
		if(energyBar.valueCurrent<=10)
		{
			EnergyLow=true;
		}

		// The styles are re-read from the skin every frame, so once Update has run, OnGUI draws
		// with the skin's replay, menu, next and facebook styles.
		tryagain=finish.GetStyle("replay");
		mainmenu=finish.GetStyle("menu");
		next=finish.GetStyle("next");
		fshare=finish.GetStyle("facebook");
	}
	
	void OnTriggerEnter(Collider col)
	{
		// Only the player's touch waits for the turn; the opponent checks below run whatever
		// TurnDone is.
		if(TurnDone)
		{
			if(col.gameObject.tag=="Player")
			{
				// For example, if ai1 reached the wall first, OpponentAhead is already true and
				// the player's touch sets loses.
				if(!OpponentAhead)
				{
					wins=true;
				}
				else
				{
					loses=true;
				}
				anim.SetInteger("swim", 3);
				Swimmer.GetComponent<swim_back>().move=false;
				Swimmer.GetComponent<swim_back>().backmove=false;
			}
		}
		if(col.gameObject.tag=="ai1")
		{
			OpponentAhead=true;
			// Destroys the assigned OpponentOne object, which need not be the collider's own
			// object.
			Destroy(OpponentOne);
		}
		if(col.gameObject.tag=="ai2")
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
			// On a 1280 by 720 screen this menu button sits at x 960, y 562.5, and is about 284 by
			// 120.
			if (GUI.Button (new Rect (Screen.width / 2f + Screen.width / 4, Screen.height / 1.28F, Screen.width / 4.5f, Screen.height / 6), "", mainmenu)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("menu");			
			}
			if (GUI.Button (new Rect (Screen.width / 16, Screen.height / 1.28F, Screen.width / 4.5f, Screen.height / 6), "", next)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel (NextLevel);
			}
			if (GUI.Button (new Rect (Screen.width / 2.5F, Screen.height / 1.23F, Screen.width / 4f, Screen.height / 10), "",fshare)) {
				if (!FB.IsLoggedIn) {
					// On the first tap this calls FBLogin at once and again 4 seconds later
					// through RetryShare.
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
				Application.LoadLevel ("loading5");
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
				Application.LoadLevel ("loading5");
			}
		}
	}
}
