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
			/** Disable/Destroy mummy and its own shadow, or the shadow alone **/
			other.gameObject.SendMessage("DesShadow",SendMessageOptions.DontRequireReceiver);
			other.gameObject.active = false;
			Destroy(other.gameObject);
		}
	}
}
