/// <summary>
/// Declares one GemGrabbed method that takes no arguments and returns nothing.
/// </summary>
public interface IGemGrabbedListener
{
    void GemGrabbed();
}
