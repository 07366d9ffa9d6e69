/// <summary>
/// Declares one parameterless InteractingPhase method with no return value for implementers.
/// </summary>
public interface IInteractingPhaseListener
{
    void InteractingPhase();
}
