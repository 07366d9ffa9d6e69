/// <summary>
/// Declares one parameterless FallingPhase method with no return value for implementers.
/// </summary>
public interface IFallingPhaseListener
{
    void FallingPhase();
}
