using UnityEngine;

/// <summary>
/// Removes plain creatures and shadows that enter its trigger.
/// </summary>
public class Wall : MonoBehaviour 
{
	/** Init **/
	void Start () 
	{
		
	}

	/** Per frame per second **/
	void Update () 
	{
		
	}
	
	/** Event when Mummy collise wall **/
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "Mummy(Clone)" || other.gameObject.name == "Shadow(Clone)")
		{
			/** Disable/Destroy mummy and shadow **/
			other.gameObject.active = false;
			// Find removes whichever shadow comes first, which may belong to another creature.
			Destroy(GameObject.Find("Shadow(Clone)"));
			Destroy(other.gameObject);
		}
	}
}
