/*
 * String id in game and pools contexts; game ids are indexed.
 */
using Entitas;

[Game]
[Pools]
public class EntityIdComponent :IComponent
{
    public string value;
}
