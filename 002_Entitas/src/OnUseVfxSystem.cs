/*
 * Plays an entity's use effect: when the entity is used, the effect prefab it names is spawned as
 * a new entity at the entity's position.
 */
using System.Collections.Generic;
using Entitas;

public class OnUseVfxSystem : ReactiveSystem
{
    private Contexts _contexts;

    public OnUseVfxSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.Use, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        // Use is usually cleared again by the system that consumed it, so only the effect is checked.
        return entity.hasOnUseVfx && !string.IsNullOrEmpty(entity.onUseVfx.value) && (entity.hasView || entity.hasPosition);
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in entities)
        {
            _contexts.game.CreateEntity()
                .AddPrefabName(entity.onUseVfx.value)
                .AddPosition(entity.hasView ? entity.view.value.position : entity.position.value);
        }
    }
}
