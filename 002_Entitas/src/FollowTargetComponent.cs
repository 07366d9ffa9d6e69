/*
 * Flag: the entity copies its target's view position each frame.
 */
using Entitas;

[Game]
public class FollowTargetComponent :IComponent
{
    
}
