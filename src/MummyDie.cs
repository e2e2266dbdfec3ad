/*
 * Fades out a death prefab: after one second it lowers material alpha by 0.01 each frame and
 * destroys itself at zero, about 100 frames from full opacity.
 */
using UnityEngine;
using System.Collections;

public class MummyDie : MonoBehaviour 
{	
	private bool canAlpha = false;
	
	IEnumerator Start() {
		yield return new WaitForSeconds(1);
		canAlpha = true;
	}
	
	void Update () 
	{
		if(canAlpha)
		{
			Color color = this.renderer.material.color;
			color.a = color.a - 0.01f;
			
			transform.renderer.material.color = color;
			
			if(color.a <= 0)
				Destroy(this.gameObject);
		}
	}
}
