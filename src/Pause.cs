/*
 * Draws a pause toggle in the rotated GUI; a press flips Time.timeScale between 1 and 0, stops or
 * restarts the background loop, and sets GameManager.canTouch so taps are ignored while paused.
 */
using UnityEngine;

public class Pause : MonoBehaviour 
{
	public GUIStyle stylePauseButton;
	public GUIStyle stylePauseButton2;
	public GUIStyle stylePause;
	
	void Start () 
	{
		
	}

	void Update () 
	{
		
	}
	
	void PauseDone()
	{
		GameObject soundBgMummy = GameObject.Find("SoundBGMummy");
		// Any scale other than exactly 1 counts as paused, so a press then always returns to 1.
		if(Time.timeScale == 1)
		{
			soundBgMummy.audio.Stop();
			Time.timeScale = 0;
			GameManager.canTouch = false;
		}
		else
		{
			soundBgMummy.audio.Play();
			Time.timeScale = 1;
			GameManager.canTouch = true;
		}
	}
	
	void OnGUI()
	{
		var angle = 90.0f;
		var pivotPoint = new Vector2(0,0);
		GUIUtility.RotateAroundPivot(angle, pivotPoint);
		
		if(Time.timeScale == 1) { GUI.skin.button = stylePauseButton; }
		else { GUI.skin.button = stylePauseButton2; }
		
		// After the 90° rotation, x runs along Screen.height and y starts at -Screen.width, so
		// this is a 40-pixel button set 5 pixels in from a corner.
		if(GUI.Button(new Rect(Screen.height - 40 - 5 ,-Screen.width + 5,40,40),string.Empty)) { PauseDone(); }
		
		GUI.skin.label = stylePause;
		if(Time.timeScale == 0) { GUI.Label(new Rect((Screen.height/2) - 50, (-Screen.width/2) + 30, 100 , 30),"Pause"); }
	}
}
