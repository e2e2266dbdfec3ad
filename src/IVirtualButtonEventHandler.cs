/// <summary>
/// An Event Handler that implements this interface receives an event
/// when a virtual button is pressed or released
/// </summary>
public interface IVirtualButtonEventHandler
{
    /// <summary>
    /// Called when the virtual button has just been pressed:
    /// </summary>
    void OnButtonPressed(VirtualButtonBehaviour vb);
    
    /// <summary>
    /// Called when the virtual button has just been released:
    /// </summary>
    void OnButtonReleased(VirtualButtonBehaviour vb);
}
