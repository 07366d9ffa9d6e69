/// <summary>
/// Declares one parameterless EggGrabbed method, returning nothing, for implementers to supply.
/// </summary>
public interface IEggGrabbedListener
{
    void EggGrabbed();
}
