/*
 * Flag whose addition fills the machine with fresh items.
 */
using Entitas;

[Game]
public class SpawnContentComponent :IComponent
{
    
}
