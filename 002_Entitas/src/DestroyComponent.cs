/*
 * Flag, in game and pools contexts, marking an entity for removal.
 */
using Entitas;

[Game]
[Pools]
public class DestroyComponent :IComponent
{
    
}
