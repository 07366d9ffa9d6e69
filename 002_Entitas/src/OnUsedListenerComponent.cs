/*
 * Holds the OnUsedListener callback, matched by EntityId when an entity is used.
 */
using Entitas;

[Game]
public class OnUsedListenerComponent : IComponent
{
    public OnUsedListener value;
}
