/** Stand-in for the AR SDK's trackable behaviours: the host, standing in for the camera, sets an image target's status **/
using System.Collections.Generic;
using UnityEngine;

public class TrackableBehaviour : MonoBehaviour
{
	public enum Status { NOT_FOUND, DETECTED, TRACKED }

	public string TrackableName;
	private Status status = Status.NOT_FOUND;
	private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

	public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
	{
		handlers.Add(handler);
	}

	/** Sets the new status and tells every registered handler the old and the new one **/
	public void SetStatus(Status newStatus)
	{
		Status previousStatus = status;
		status = newStatus;
		foreach (ITrackableEventHandler handler in handlers) handler.OnTrackableStateChanged(previousStatus, newStatus);
	}
}

/** Stand-in for the AR SDK's virtual button; no job presses one **/
public class VirtualButtonBehaviour : MonoBehaviour { }
