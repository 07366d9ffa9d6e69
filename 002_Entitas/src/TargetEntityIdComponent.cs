/*
 * Id of the entity a follower or message is attached to.
 */
using Entitas;

[Game]
public class TargetEntityIdComponent :IComponent
{
    public string value;
}
