/*
 * Holds the object that is told when the interacting phase begins.
 */
using Entitas;

[Game]
public class InteractingPhaseListenerComponent :IComponent
{
    public IInteractingPhaseListener value;
}
