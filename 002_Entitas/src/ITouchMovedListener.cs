/// <summary>
/// Callback type held by TouchMovedListenerComponent through AddTouchMovedListener; declares
/// TouchMoved.
/// </summary>
public interface ITouchMovedListener
{
    void TouchMoved();
}
