/// <summary>
/// Callback type held by TouchStationaryListenerComponent through AddTouchStationaryListener;
/// declares TouchStationary.
/// </summary>
public interface ITouchStationaryListener
{
    void TouchStationary();
}
