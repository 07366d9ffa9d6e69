/*
 * Holds the object that is told when the returning phase begins.
 */
using Entitas;

[Game]
public class ReturningPhaseListenerComponent :IComponent
{
    public IReturningPhaseListener value;
}
