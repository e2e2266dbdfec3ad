/// <summary>
/// Interface used to handle TrackerManager update notifications.
/// An Event Handler that implements this interface is notified
/// after all trackables in the state have been updated.
/// </summary>
public interface ITrackerEventHandler
{
    /// <summary>
    /// Called when the internal trackables have been updated.
    /// </summary>
    void OnTrackablesUpdated();
}
