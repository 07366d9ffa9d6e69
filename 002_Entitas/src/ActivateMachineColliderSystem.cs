/*
 * Finishes a machine reset. When the reset flag leaves an entity, the machine collider is turned
 * back on and every item set aside for disposal is destroyed.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class ActivateMachineColliderSystem :ReactiveSystem
{
    private BoxCollider2D _collider;
    private Group _contentGroup;
    public ActivateMachineColliderSystem (Contexts contexts, BoxCollider2D collider) : base(contexts.game)
    {
        _collider = collider;
        _contentGroup = contexts.game.GetGroup(GameMatcher.DisposeItem);
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            _collider.enabled = true;
            
            foreach (var item in _contentGroup.GetEntities())
            {
                // Items reach this group during the reset, after they lose the Item flag.
                item.IsDestroy(true);
            }
        }
    }

    protected override bool Filter(Entity entity)
    {
        return true;
    }

    protected override Collector GetTrigger(Context context)
    {
        // Fires on removal of the reset flag, which happens when the short-lived reset entity
        // loses it or is destroyed.
        return context.CreateCollector(GameMatcher.IsReseting, GroupEvent.Removed);
    }
}
