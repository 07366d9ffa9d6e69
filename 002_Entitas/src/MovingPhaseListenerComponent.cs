/*
 * Holds the object that is told when the moving phase begins.
 */
using Entitas;

[Game]
public class MovingPhaseListenerComponent :IComponent
{
    public IMovingPhaseListener value;
}
