/*
 * Flag for the interacting phase; adding it notifies interacting listeners.
 */
using Entitas;

[Game]
public class InteractingPhaseComponent :IComponent
{
    
}
