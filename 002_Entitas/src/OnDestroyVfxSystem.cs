/*
 * Plays an entity's destroy effect: when the entity is flagged for destruction, the effect prefab
 * it names is spawned as a new entity where the entity was. The effect's own behaviour gives it a
 * lifetime.
 */
using System.Collections.Generic;
using Entitas;

public class OnDestroyVfxSystem : ReactiveSystem
{
    private Contexts _contexts;

    public OnDestroyVfxSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.Destroy, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        // A Destroy flag taken back in the same frame (a grabbed pinata) plays nothing.
        return entity.isDestroy && entity.hasOnDestroyVfx && !string.IsNullOrEmpty(entity.onDestroyVfx.value)
            && (entity.hasView || entity.hasPosition);
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in entities)
        {
            _contexts.game.CreateEntity()
                .AddPrefabName(entity.onDestroyVfx.value)
                .AddPosition(entity.hasView ? entity.view.value.position : entity.position.value);
        }
    }
}
