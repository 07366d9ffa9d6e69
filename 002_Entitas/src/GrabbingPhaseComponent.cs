/*
 * Flag for the grabbing phase; adding it notifies grabbing listeners.
 */
using Entitas;

[Game]
public class GrabbingPhaseComponent :IComponent
{
    
}
