/*
 * Drives one spawned creature: it grows in from near-zero scale, then walks in a straight line to
 * the "AreaGold" object with a shadow under it. Reaching the gold removes some gold, while taps
 * arrive as a "Death" message with a type string that is passed on to GameManager as score and a
 * kill count. A wall removes it and sends "DesShadow", and the shadow itself is told "Dest".
 */
using UnityEngine;
using System.Collections;

public class Mummy : MonoBehaviour 
{
	/** Variable **/ 
	private GameObject soundEfx; // Sound Effect
	public AudioClip sfxHit;
	public AudioClip sfxDie;
	public AudioClip sfxSteal;
	/// <summary>
	/// Taps needed to kill; each Death call subtracts one, so hp 3 dies on the third tap.
	/// </summary>
	public int hp = 1; // Mummy HP  1
	public int scoreInit = 1; // Score when killed
	/// <summary>
	/// Full-size scale recorded in Start; the grow-in phase in Update aims for it.
	/// </summary>
	private Vector3 oldScal;
	
	public Transform prefabEfxHitMummy;
	public Transform prefabMummyDie;
	public Transform prefabMummyShadow;
	
	private Transform shadow;
	private Transform steal;
	private Transform gold;
	
	/// <summary>
	/// Guards the one-time walk setup in MoveToGold; Update starts a fresh MoveToGold every frame,
	/// so without it each frame would add another shadow.
	/// </summary>
	private bool isNewTime = true;
	
	// Move Mummy
	public float duration = 1.0f;
    /// <summary>
    /// duration is the seconds the whole walk from startPoint to the gold takes; damping scales how
    /// fast the facing turns toward the gold.
    /// </summary>
    public float damping = 6.0f;
    private Vector3 startPoint;
	private float startTime;
	/// <summary>
	/// Makes the steal happen at most once, since several overlapping MoveToGold runs can reach the
	/// arrival test.
	/// </summary>
	private bool sendDesGold = true;
	
	/** Function on start **/
	void Start () 
	{
		MoveInit();
		oldScal = transform.localScale;
		// Starts almost invisible so Update can grow it back to oldScal.
		transform.localScale = new Vector3(0.001f,0.001f,0.001f);
		soundEfx = GameObject.Find("Sound");
		
		isNewTime = true;
		sendDesGold = true;
	}

	/** Function Update screen every frame **/
	void Update () 
	{
		// Only x is compared; at 0.06 per frame a full scale of 1 takes about 17 frames, and the
		// last step may overshoot, which the else branch clamps.
		if(this.transform.localScale.x < oldScal.x)
		{
			this.transform.localScale += new Vector3(0.06f,0.06f,0.06f);
		}
		else
		{
			transform.localScale = oldScal;
			// Runs every frame once grown, so a new coroutine starts each frame; the flags in
			// MoveToGold keep its one-time steps to one run.
			StartCoroutine(MoveToGold());
		}
	}
	
	/** Function when mummy is killed **/
	void Death(string typeMummy)
	{
		// hp is lowered before the test, so the hit branch runs while taps remain and the death
		// branch on the last one.
		hp--;
		Quaternion RandRote = Quaternion.Euler(0, Random.Range(0, 360), 0);
		
		if(hp >= 1)
		{
			soundEfx.audio.PlayOneShot(sfxHit);
			
			Instantiate(prefabEfxHitMummy,new Vector3(this.transform.position.x,this.transform.position.y+0.2f,this.transform.position.z),RandRote);			
		}
		else
		{
			this.animation.CrossFade("Dead");
			this.animation.wrapMode = WrapMode.Once;
			
			Instantiate(prefabMummyDie,new Vector3(this.transform.position.x,this.transform.position.y+0.01f,this.transform.position.z),RandRote);			
			Instantiate(prefabEfxHitMummy,new Vector3(this.transform.position.x,this.transform.position.y+0.2f,this.transform.position.z),RandRote);

			// A creature tapped to death while still growing has no shadow yet.
			if(shadow != null) { shadow.SendMessage("Dest",SendMessageOptions.DontRequireReceiver); }
			
			soundEfx.audio.PlayOneShot(sfxDie);

			// Every type adds this prefab's scoreInit, so per-type score values live on the
			// prefabs and the type only picks which kill counter rises. An unrecognised string
			// adds nothing, yet the creature is still destroyed below.
			switch(typeMummy)
			{
				case "nomal"   :
					GameObject.Find("GameManager").SendMessage("ScoreUpdate",scoreInit,SendMessageOptions.DontRequireReceiver);
					GameObject.Find("GameManager").SendMessage("NumKillMummy","nomal",SendMessageOptions.DontRequireReceiver);
				break;
				
				case "fast"    :
					GameObject.Find("GameManager").SendMessage("ScoreUpdate",scoreInit,SendMessageOptions.DontRequireReceiver);
					GameObject.Find("GameManager").SendMessage("NumKillMummy","fast",SendMessageOptions.DontRequireReceiver);
				break;
				
				case "boss"    :
					GameObject.Find("GameManager").SendMessage("ScoreUpdate",scoreInit,SendMessageOptions.DontRequireReceiver);
					GameObject.Find("GameManager").SendMessage("NumKillMummy","boss",SendMessageOptions.DontRequireReceiver);
				break;
				
				case "bigboss" :
					GameObject.Find("GameManager").SendMessage("ScoreUpdate",scoreInit,SendMessageOptions.DontRequireReceiver);
					GameObject.Find("GameManager").SendMessage("NumKillMummy","bigboss",SendMessageOptions.DontRequireReceiver);
				break;
			}

			// Removal comes last so the messages above are sent from a live object.
			Destroy(this.gameObject);
		}
	}
	
	/** Function Init Move to gold **/
	void MoveInit()
	{
		// Start calls this once, so the Lerp path always begins where the creature spawned.
		startPoint = transform.position;
		startTime = Time.time;
	}
	
	/** Function Move to gold **/
	IEnumerator MoveToGold() {
		
		gold = GameObject.Find("AreaGold").transform;
		
		// Measured before the one-frame yield, so the arrival test below uses the distance from
		// the previous frame.
		Vector3 moveDirection = gold.position - this.transform.position;
	    Quaternion rota = Quaternion.LookRotation(moveDirection);
	    this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rota, Time.deltaTime * damping);
	    
	    yield return null;
		
		if(isNewTime)
		{
			this.animation.CrossFade("Walk");
	  		this.animation.wrapMode = WrapMode.Loop;
	  		
			// Restarting the clock here keeps the grow-in time out of the walk; with duration 1
			// the creature reaches the gold one second later.
			startTime = Time.time;
			isNewTime = false;
			
			// Later passes reuse this shadow, which Death and DesShadow also reach.
			shadow = Instantiate(prefabMummyShadow,new Vector3(this.transform.position.x,this.transform.position.y+0.01f,this.transform.position.z),Quaternion.identity) as Transform;
		}
		
        // t = elapsed / duration: with duration 2 and 0.5 s elapsed the creature is a quarter of
        // the way; Lerp clamps t at 1, so it stops on the gold.
        this.transform.position = Vector3.Lerp(startPoint, gold.position, (Time.time - startTime)/duration);
        
        // The shadow keeps its own height and follows only x and z.
        Vector3 shadowPos = shadow.position;
        shadowPos.x = this.transform.position.x;
        shadowPos.z = this.transform.position.z;
        shadow.position = shadowPos;
        
        // Within 0.2 units counts as reaching the gold.
        if(moveDirection.magnitude <= 0.2f)
        {
        	if(sendDesGold)
        	{
        		GameObject.Find("AreaGold").SendMessage("DesGold",SendMessageOptions.DontRequireReceiver);
        		Destroy(this.gameObject);
        		
        		shadow.SendMessage("Dest",SendMessageOptions.DontRequireReceiver);

				soundEfx.audio.PlayOneShot(sfxSteal);
				
				sendDesGold = false;
        	}
        }
	}
	
	/** Function when a wall takes the mummy: its own shadow goes with it **/
	void DesShadow()
	{
		// Removes the shadow at once, unlike Shadow's Dest, which waits two seconds.
		if(shadow != null) { Destroy(shadow.gameObject); }
	}
	
	IEnumerator Des() {
		// Waits one second of scaled game time, so a pause stretches the wait.
		yield return new WaitForSeconds(1);
		Destroy(this.gameObject);
	}
}
