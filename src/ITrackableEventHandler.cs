/// <summary>
/// Interface used to handle TrackableBehaviour status changes.
/// </summary>
public interface ITrackableEventHandler
{
    /// <summary>
    /// Implementation should handle TrackableBehavior status changes.
    /// </summary>
    /// <param name="previousStatus">Perevious tracking status of the Trackable.</param>
    /// <param name="newStatus">New tracking status of the Trackable.</param>
    void OnTrackableStateChanged(
                            TrackableBehaviour.Status previousStatus,
                            TrackableBehaviour.Status newStatus);
}
