/*
 * Marks as destroyed every game entity whose parent id matches an entity that was just flagged for
 * destruction. Each child flagged here gains the same Destroy flag this system collects, so deeper
 * descendants are reached as those children are processed.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class DestroyEntityChildsSystem :ReactiveSystem
{
    private Group _childs;

    public DestroyEntityChildsSystem (Contexts contexts) : base(contexts.game)
    {
        _childs = contexts.game.GetGroup(GameMatcher.ParentEntityId);
    }

    protected override bool Filter(Entity entity)
    {
        // Only entities with an id can own children, because the match is made on that id.
        return entity.hasEntityId;
    }
    
    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.Destroy, GroupEvent.Added);
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            // Linear scan of all entities that have a parent; an entity with no children yields an
            // empty array and nothing happens.
            Entity[] childs = _childs.GetEntities().Where(ent => ent.parentEntityId.value == entity.entityId.value).ToArray();

            foreach (var c in childs)
            {
                c.IsDestroy(true);
            }
        }
    }
}
