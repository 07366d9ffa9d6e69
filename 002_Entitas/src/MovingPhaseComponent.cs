/*
 * Flag for the moving phase; adding it notifies moving listeners.
 */
using Entitas;

[Game]
public class MovingPhaseComponent :IComponent
{
    
}
