/*
 * Holds the object that is told when the grabbing phase begins.
 */
using Entitas;

[Game]
public class GrabbingPhaseListenerComponent :IComponent
{
    public IGrabbingPhaseListener value;
}
