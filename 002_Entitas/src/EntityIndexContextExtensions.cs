/*
 * Registers a unique index from string id to game entity and offers a lookup by id.
 * AddEntityIndices must run once, before any GetEntityWithId call, or the cast of a missing index
 * fails.
 */
using Entitas;

public static class EntityIndexContextExtensions
{
    public const string EntitiesKey = "Entities";

    public static void AddEntityIndices(this Contexts contexts)
    {
        //Add entity index by entity id
        var entityIndexForId = new PrimaryEntityIndex<string>
        (
            contexts.game.GetGroup(GameMatcher.EntityId),
            (entity, component) => {
                EntityIdComponent entityIdComponent = (EntityIdComponent)component;

                // If the component passed in is null, the key is read from the entity's current id
                // component instead.
                return entityIdComponent != null ? entityIdComponent.value
                    : entity.entityId.value;
                }
        );

        contexts.game.AddEntityIndex(EntitiesKey, entityIndexForId);
    }


    /// <summary>
    /// Returns the entity with this id, or null when none exists; callers such as the follow system
    /// rely on that null.
    /// </summary>
    public static Entity GetEntityWithId(this Context context, string id)
    {
        var entityIndex =
            (PrimaryEntityIndex<string>)context.GetEntityIndex(EntitiesKey);
        return entityIndex.TryGetEntity(id);
    }
}
