using UnityEngine;

/// <summary>
/// All handlers are empty; stealing gold is handled by Mummy sending DesGold to AreaGold.
/// </summary>
public class Gold : MonoBehaviour 
{
	/** Init **/
	void Start () 
	{
		
	}

	/** Per frame per second **/
	void Update () 
	{
		
	}
	
	/** Event when mummy steal gold **/
	void OnTriggerEnter(Collider other)
	{
	}
}
