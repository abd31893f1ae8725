/*
 * Starts loading the scene named LevelName in the background and draws loadBG over the whole
 * screen meanwhile.
 */
using UnityEngine;

public class loading : MonoBehaviour {

	public Texture loadBG;
	public string LevelName;
	void Start () {
		Application.LoadLevelAsync(LevelName);
	}
		
	void Update () {
	
	}
	void OnGUI () {
		GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), loadBG);
	}
}
