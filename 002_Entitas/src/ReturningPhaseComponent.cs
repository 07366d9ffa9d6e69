/*
 * Flag for the returning phase; adding it notifies returning listeners.
 */
using Entitas;

[Game]
public class ReturningPhaseComponent :IComponent
{
    
}
