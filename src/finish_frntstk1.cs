/*
 * Ends a solo race: a Player entering the trigger after TurnDone sets wins, and the swimmer's
 * animator gets swim 3. The win panel is a centred texture with a single menu button. While it
 * shows, OnGUI keeps time frozen and disables the swim_frnt component on every GUI call. Update
 * latches EnergyLow at 10 or less, which draws a full-screen lose panel whose buttons lead to
 * "menu" and "loading".
 */
using UnityEngine;
using System.Collections;
using Facebook;
using System.Collections.Generic;

/// <summary>
/// Finish variant with no opponents. Touching the trigger always counts as a win once
/// TurnDone is set.
/// </summary>
public class finish_frntstk1 : MonoBehaviour {
	
	public GameObject Swimmer;
	public Animator anim;
	public Texture win;
	public Texture lose;
	public GUISkin finish;
	public GUIStyle tryagain;
	public GUIStyle mainmenu;
	public GUIStyle next;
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
		// Time.timeScale is global and survives scene loads, so the race starts unfrozen even if
		// the previous scene left it at 0.
		Time.timeScale=1;
		anim=Swimmer.GetComponent<Animator>();
		TurnDone=false;
		wins=false;
		loses=false;
		OpponentAhead=false;
		Time.timeScale=1;
	}
	IEnumerator RetryShare()
	{
		yield return new WaitForSeconds(4f);
		if (!FB.IsLoggedIn) {
			menuobj.GetComponent<share>().FBLogin();
		} else {
			menuobj.GetComponent<share>().Brag();
		}
	}
	void Update()
	{
		// The test is inclusive: 10 sets the flag and 11 does not. It is never cleared here, so
		// the panel stays until a button loads another scene.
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
			// Time freezes on any collider entering while TurnDone is set, not only the player.
			Time.timeScale=0;
			if(col.gameObject.tag=="Player")
			{
				wins=true;
				anim.SetInteger("swim", 3);
			}
		}
	}
	
	void OnGUI()
	{
		if (wins) {
			pause.SetActive(false);
			Time.timeScale = 0;
			// On 1280 by 720 the texture covers x 426 to about 982 and y 144 to about 457; the
			// position uses integer division.
			GUI.DrawTexture (new Rect (Screen.width / 3, Screen.height / 5, Screen.width / 2.3f, Screen.height / 2.3f), win);
			Swimmer.GetComponent<swim_frnt>().enabled=false;
			// At 1280 by 720 this button sits at about x 595, y 360 and is 160 by 90, inside the
			// win texture drawn above.
			if (GUI.Button (new Rect (Screen.width / 2.15f, Screen.height / 2f, Screen.width / 8f, Screen.height / 8), "", mainmenu)) {
				Time.timeScale=1;
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("menu");			
			}
		}
		if (loses) 
		{
			pause.SetActive(false);
			Time.timeScale = 0;
			// Covers half the screen, a quarter across and an eighth down: on 1280 by 720 that is
			// 640 by 360 at x 320, y 90.
			GUI.DrawTexture (new  Rect (Screen.width/4, Screen.height/8, Screen.width/2, Screen.height/2), lose);
			if (GUI.Button (new Rect (Screen.width / 2f + Screen.width / 4, Screen.height / 1.22F, Screen.width / 4.5f, Screen.height / 9), "", mainmenu)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("menu");			
			}
			if (GUI.Button (new Rect (Screen.width / 16, Screen.height / 1.22F, Screen.width / 4.5f, Screen.height / 9), "", tryagain)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("loading");
			}
		}
		if (EnergyLow) 
		{
			pause.SetActive(false);
			Time.timeScale = 0;
			GUI.DrawTexture (new  Rect (0, 0, Screen.width, Screen.height), lose);
			if (GUI.Button (new Rect (Screen.width / 2f + Screen.width / 4, Screen.height / 1.22F, Screen.width / 4.5f, Screen.height / 9), "", mainmenu)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("menu");			
			}
			if (GUI.Button (new Rect (Screen.width / 16, Screen.height / 1.22F, Screen.width / 4.5f, Screen.height / 9), "", tryagain)) {
				pause.SetActive(true);
				Time.timeScale = 1;
				Application.LoadLevel ("loading");
			}
		}
	}
}
