using UnityEngine;

/// <summary>
/// Disables its renderer every frame, so anything enabling it is undone on the next frame.
/// </summary>
public class HideRender : MonoBehaviour 
{
	/** Init **/
	void Start () 
	{
		
	}

	/** Update every frame **/
	void Update () 
	{
		this.renderer.enabled = false; // Hide Mummy when mummy is created.
	}
}
