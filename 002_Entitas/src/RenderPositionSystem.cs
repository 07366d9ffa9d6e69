/*
 * Copies an entity's Position onto its View transform when Position is added. Both components must
 * be present, which is checked with a non-short-circuit & that evaluates each side.
 */
using Entitas;
using System.Collections.Generic;

public class RenderPositionSystem : ReactiveSystem
{
    public RenderPositionSystem(Contexts contexts) : base(contexts.game) { }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.Position, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return entity.hasPosition & entity.hasView;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in entities)
        {
            entity.view.value.position = entity.position.value;
        }
    }
}
