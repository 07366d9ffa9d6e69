/// <summary>
/// Declares one parameterless MovingPhase method with no return value for implementers.
/// </summary>
public interface IMovingPhaseListener
{
    void MovingPhase();
}
