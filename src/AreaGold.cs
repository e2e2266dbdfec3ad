using UnityEngine;

/// <summary>
/// The gold that the creatures walk to: it holds three gold, and numGold counts the gold stolen.
/// </summary>
public class AreaGold : MonoBehaviour 
{
	/** Variables **/
	public static int numGold = 0; // Count gold stolen

	/** Function Set gold at the start of a round **/
	void SetGold()
	{
		numGold = 0;
	}

	/** Function when mummy steals gold **/
	void DesGold()
	{
		if(numGold < 3)
		{
			numGold++;
		}
	}
}
