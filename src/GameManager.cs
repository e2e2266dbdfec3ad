using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one round: reads taps, tallies score and kill counts, detects the end when
/// AreaGold.numGold reaches 3, and draws the score and result panel.
/// </summary>
public class GameManager : MonoBehaviour 
{
	
	/** Variables **/
	public GameObject howtoplay;
	private string textNewHighScore = "Total Score : "; // Set text of score
	private Color colorNewHighScore  = Color.white; // Set color of score
	private GameObject soundEfx; // Sound
	private int score, highScore; // Score
	public GUISkin style; // Style of thai font
	public GUIStyle styleCamera; // Style of camera button
	public GUIStyle styleReset; // Style of reset button
	public Texture2D picMummy; // Show Mummy picture
	public Texture2D picMummyBoss; // Show Mummy Boss picture
	public Texture2D picMummyBigBoss; // Show Mummy Big Boss picture
	public Texture2D picMummyFast; // Show Mummy Fast picture
	private int numKillMummy, numKillMummyBoss, numKillMummyBigBoss, numKillMummyFast; // Count mummy killed
	/// <summary>
	/// Static so other scripts can read it; ResetGame sets it back to false at the start of each
	/// round.
	/// </summary>
	public static bool isEndGame = false; // Check is end game
	/// <summary>
	/// Static flag set by Pause; while false, taps are ignored but the end-of-game check still runs
	/// every frame.
	/// </summary>
	public static bool canTouch = true;

	/** Variable for sound **/
	private GameObject soundBgMummy; // Variable of mummy sound
	
	
	/** Init variable **/
	void Start ()
	{
		ResetGame();
		soundBgMummy = GameObject.Find("SoundBGMummy");
	}

	/** Update screen every frame **/
	void Update ()
	{
		// MouseClickMummy is never called here, so only touches reach the creatures.
		if(canTouch){
			TouchMummy();
		}
		
		EndGame();     // Check end game every frame
	}

	/** Event when player clicks on mummy **/
	void TouchMummy()
	{
		Ray ray;
		RaycastHit hit; // create detail from ray
		
		foreach (iPhoneTouch touch in iPhoneInput.touches) {
			ray = Camera.main.ScreenPointToRay(touch.position);
			hit = new RaycastHit();
			// Only the first frame of a touch counts, so holding a finger down hits a creature
			// once.
			if (touch.phase == iPhoneTouchPhase.Began && Physics.Raycast(ray, out hit)) {
				Debug.DrawLine(ray.origin, ray.origin + ray.direction*10000);
				// The type is chosen by the clone's object name, so renaming a prefab makes its
				// taps silently do nothing.
				if(hit.collider.gameObject.name == "Mummy(Clone)") { hit.collider.gameObject.SendMessage("Death","nomal",SendMessageOptions.DontRequireReceiver); }
				else if(hit.collider.gameObject.name == "MummyBoss(Clone)") { hit.collider.gameObject.SendMessage("Death","boss",SendMessageOptions.DontRequireReceiver); }
				else if(hit.collider.gameObject.name == "MummyFast(Clone)") { hit.collider.gameObject.SendMessage("Death","fast",SendMessageOptions.DontRequireReceiver); }
				else if(hit.collider.gameObject.name == "MummyBigBoss(Clone)") { hit.collider.gameObject.SendMessage("Death","bigboss",SendMessageOptions.DontRequireReceiver); }
			}
		}
	}
	
	/** Event when player clicks on mummy (For PC)**/
	void MouseClickMummy()
	{
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit = new RaycastHit();
	        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	        if (Physics.Raycast(ray, out hit))
	        {
	        	if(hit.collider.gameObject.name == "Mummy(Clone)") { hit.collider.gameObject.SendMessage("Death","nomal",SendMessageOptions.DontRequireReceiver); }
				else if(hit.collider.gameObject.name == "MummyBoss(Clone)") { hit.collider.gameObject.SendMessage("Death","boss",SendMessageOptions.DontRequireReceiver); }
				else if(hit.collider.gameObject.name == "MummyFast(Clone)") { hit.collider.gameObject.SendMessage("Death","fast",SendMessageOptions.DontRequireReceiver); }
				else if(hit.collider.gameObject.name == "MummyBigBoss(Clone)") { hit.collider.gameObject.SendMessage("Death","bigboss",SendMessageOptions.DontRequireReceiver); }
			}
		}
	}
	
	/** Function Update score**/
	void ScoreUpdate(int _score)
	{
		score += _score;
	}
		
	/** Function Count mummy is Killed**/
	void NumKillMummy(string _typeMummy)
	{
		// An unknown type string falls through and no count changes.
		switch(_typeMummy)
		{
			case "nomal"     : numKillMummy++; break;
			case "fast"		 : numKillMummyFast++; break;
			case "boss"	     : numKillMummyBoss++; break;
			case "bigboss"	 : numKillMummyBigBoss++; break;
		}	
	}

	/** GUI **/
	void OnGUI()
	{
		// Rotates the whole GUI 90 degrees around the top-left corner, so x runs along
		// Screen.height and y is negative Screen.width; every Rect below uses that rotated frame.
		var angle = 90.0f;
		var pivotPoint = new Vector2(0,0);
		GUIUtility.RotateAroundPivot(angle, pivotPoint);
			
		/** Set Style(Thai font) **/
		GUI.skin = style;
		
		/** Show Score **/
		GUI.Box(new Rect (0,-Screen.width,200,80),string.Empty);
		GUI.color = Color.white;
		GUI.Label (new Rect (10, -Screen.width + 40, 200, 40), "Score : "+score);
		GUI.Label (new Rect (10, -Screen.width + 10, 300, 40), "High Score : "+highScore);
		
		/** Check Game was end **/
		if(isEndGame)
		{
			GUI.BeginGroup(new Rect((Screen.height/2)-200,(-Screen.width/2)-200,400,400));
				GUI.color = Color.white;
				GUI.Box (new Rect (0,0,400,400),string.Empty);
				
				GUI.DrawTexture(new Rect(20,50,60,40),picMummy);
				// Points shown per type are fixed here (10, 20, 30, 100) and are computed apart
				// from score, which comes from each creature's scoreInit.
				GUI.Label (new Rect (80, 55, 200, 40), "X    "+numKillMummy+"   =   "+(numKillMummy*10));
				
				GUI.DrawTexture(new Rect(20,100,60,40),picMummyFast);
				GUI.Label (new Rect (80, 105, 200, 40), "X    "+numKillMummyFast+"   =   "+(numKillMummyFast*20));
				
				GUI.DrawTexture(new Rect(10,150,80,55),picMummyBoss);
				GUI.Label (new Rect (80, 160, 200, 40), "X    "+numKillMummyBoss+"   =   "+(numKillMummyBoss*30));
				
				GUI.DrawTexture(new Rect(0,210,100,70),picMummyBigBoss);
				GUI.Label (new Rect (80, 230, 200, 40), "X    "+numKillMummyBigBoss+"   =   "+(numKillMummyBigBoss*100));

				GUI.color = colorNewHighScore;
				GUI.Label (new Rect (120, 290, 200, 40), textNewHighScore+score); // Set text of new high score
				GUI.color = Color.white;
				
				/** Button **/
				GUI.skin.button = styleCamera;
				if(GUI.Button(new Rect(30,300,60,60),string.Empty)) { Application.LoadLevel("AR"); } // Button camera
				GUI.skin.button = styleReset;
				if(GUI.Button(new Rect(310,300,60,60),string.Empty)) { ResetGame(); } // Button reset
			GUI.EndGroup();
		}
	}
	
	/** Function Check End game **/
	void EndGame()
	{
		// Runs every frame while numGold stays 3, so the high score save and the DisCreate message
		// repeat until the gold is reset.
		if(AreaGold.numGold == 3)
		{
			DestroyAllMummy(); // Destroy all mummy
			GameObject.Find("GameManager").SendMessage("DisCreate",SendMessageOptions.DontRequireReceiver); // Stop creating mummy
			
			// Equal counts as new, so a tied score is shown in red as a new high score.
			if(score >= highScore) // Check if player has new high score
			{
				highScore = score;
				PlayerPrefs.SetInt("high_score",highScore); // Save high score to memory of Idevice
				colorNewHighScore = Color.red;
				textNewHighScore = "New High Score : ";
			}
			else
			{
				colorNewHighScore = Color.white;
				textNewHighScore = "Total Score : ";
			}
			
			isEndGame = true;
			soundBgMummy.audio.Stop();
		}
	}
	
	/** Function Destroy all mummy **/
	void DestroyAllMummy()
	{
		// GameObject.Find returns one object, so each line removes at most one creature of that
		// name per call.
		Destroy(GameObject.Find("Mummy(Clone)"));
		Destroy(GameObject.Find("MummyBoss(Clone)"));
		Destroy(GameObject.Find("MummyBigBoss(Clone)"));
		Destroy(GameObject.Find("MummyFast(Clone)"));
		Destroy(GameObject.Find("Shadow(Clone)"));
	}
	
	/** Function Reset Game Againt **/
	void ResetGame()
	{
		// Returns 0 when no high score has been saved yet.
		highScore = PlayerPrefs.GetInt("high_score"); // Call high score from memory of Idevice
		score = 0; // Set score = 0
		DestroyAllMummy(); // Destroy all mummy
		numKillMummy = 0; // Set count to 0
		numKillMummyBoss = 0;
		numKillMummyBigBoss = 0;
		numKillMummyFast = 0;
		isEndGame = false;
		
		// The how-to screen is shown for 5 seconds before spawning resumes in HowTo.
		howtoplay.active = true;
		howtoplay.renderer.enabled = true;
		
		StartCoroutine(HowTo());
		
		GameObject.Find("AreaGold").SendMessage("SetGold",SendMessageOptions.DontRequireReceiver); // Call function Set gold
		// Stops spawning at once; HowTo re-enables it after the delay.
		GameObject.Find("GameManager").SendMessage("DisCreate",SendMessageOptions.DontRequireReceiver);
		
	}
	
	/// <summary>
	/// Restarts spawning and the background sound only after the how-to screen closes.
	/// </summary>
	IEnumerator HowTo() {
		yield return new WaitForSeconds(5);
		howtoplay.active = false;
		GameObject.Find("GameManager").SendMessage("EnCreate",SendMessageOptions.DontRequireReceiver);
		soundBgMummy.audio.Play();
	}
}
