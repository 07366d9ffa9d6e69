/// <summary>
/// Callback type held by TouchEndedListenerComponent through AddTouchEndedListener; declares
/// TouchEnded.
/// </summary>
public interface ITouchEndedListener
{
    void TouchEnded();
}
