/*
 * Marks an item that became interactable: the effect prefab it names (an arrow indicator) is
 * spawned as a new entity that follows the item by its id. When the item is gone the follow system
 * destroys the effect.
 */
using System.Collections.Generic;
using Entitas;

public class OnInteractableVfxSystem : ReactiveSystem
{
    private Contexts _contexts;

    public OnInteractableVfxSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.Interactable, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return entity.isInteractable && !entity.isDestroy && entity.hasEntityId && entity.hasOnInteractableVfx
            && !string.IsNullOrEmpty(entity.onInteractableVfx.value);
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in entities)
        {
            // No parent id: the item was flagged for destruction and taken back in this same frame,
            // and DestroyEntityChildsSystem would still destroy its children now.
            Entity vfx = _contexts.game.CreateEntity()
                .AddPrefabName(entity.onInteractableVfx.value)
                .IsFollowTarget(true)
                .AddTargetEntityId(entity.entityId.value);

            if (entity.hasView)
            {
                vfx.AddPosition(entity.view.value.position);
            }
        }
    }
}
