/*
 * Begins an asynchronous load of LevelName at start and keeps loadBG drawn full-screen while this
 * scene remains.
 */
using UnityEngine;

public class loading1 : MonoBehaviour {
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
