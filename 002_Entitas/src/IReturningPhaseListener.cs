/// <summary>
/// Declares one parameterless ReturningPhase method with no return value for implementers.
/// </summary>
public interface IReturningPhaseListener
{
    void ReturningPhase();
}
