/*
 * Removes the scene object of an entity flagged for destruction: the object's link to the entity
 * is released and the object destroyed, before DestroyEntitySystem destroys the entity itself.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class DestroyViewSystem : ReactiveSystem
{
    public DestroyViewSystem(Contexts contexts) : base(contexts.game) { }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.Destroy, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return entity.isDestroy && entity.hasView;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in entities)
        {
            GameObject view = entity.view.value.gameObject;
            EntityLink entityLink = view.GetEntityLink();
            if (entityLink != null && entityLink.entity != null)
            {
                entityLink.Unlink();
            }

            Object.Destroy(view);
        }
    }
}
