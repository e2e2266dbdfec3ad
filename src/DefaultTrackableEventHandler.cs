using UnityEngine;

/// <summary>
/// The script on each image target: tells DateDatabase when its target is found and when it is
/// lost.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	/** Variables **/
	public static string _nameMarker = string.Empty; // Name of the marker last found
	public static bool addDatabase = false; // Set when a marker is lost

	/** Register with the trackable when the scene loads **/
	void Awake()
	{
		GetComponent<TrackableBehaviour>().RegisterTrackableEventHandler(this);
	}

	/** Event when the marker is found or lost **/
	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		if(newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED)
		{
			_nameMarker = GetComponent<TrackableBehaviour>().TrackableName;
			DateDatabase.isRecord = true;
			GameObject.Find("DateDatabase").SendMessage("SetTimeDetect",SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			addDatabase = true;
			GameObject.Find("DateDatabase").SendMessage("StopTrack",SendMessageOptions.DontRequireReceiver);
		}
	}
}
