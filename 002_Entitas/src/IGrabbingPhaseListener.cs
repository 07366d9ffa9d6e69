/// <summary>
/// Declares one parameterless GrabbingPhase method with no return value for implementers.
/// </summary>
public interface IGrabbingPhaseListener
{
    void GrabbingPhase();
}
