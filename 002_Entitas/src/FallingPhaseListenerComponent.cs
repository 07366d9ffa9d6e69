/*
 * Holds the object that is told when the falling phase begins.
 */
using Entitas;

[Game]
public class FallingPhaseListenerComponent :IComponent
{
    public IFallingPhaseListener value;
}
