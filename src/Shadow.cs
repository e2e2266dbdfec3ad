using UnityEngine;
using System.Collections;

public class Shadow : MonoBehaviour 
{
	/** Init **/
	void Start () 
	{
		
	}

	/** Per frame per second **/
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Keeps the shadow visible for 2 seconds after its creature dies or steals gold.
	/// </summary>
	IEnumerator Dest() {
		yield return new WaitForSeconds(2);
		Destroy(this.gameObject);
	}
}
