/*
 * Flag whose addition empties the machine and starts a refill.
 */
using Entitas;

[Game]
public class ResetContentComponent :IComponent
{
    
}
