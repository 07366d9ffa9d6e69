/*
 * Turns a new touch into a use request on the object under the finger. A touch entity in the input
 * context triggers it; the screen point becomes a world point, a 2D physics query finds the
 * collider there, and the linked game entity is flagged for use if it allows touch use and is
 * interactable.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class UseOnTouchBeganSystem :ReactiveSystem
{
    private Group _usableItems;
    private LayerMask _layerMask;

    public UseOnTouchBeganSystem (Contexts contexts, LayerMask layerMask) : base(contexts.input)
    {
        _usableItems = contexts.game.GetGroup(GameMatcher.UseOnTouchBegan);
        _layerMask = layerMask;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            // Skips the physics query entirely while no entity accepts touch use.
            if (_usableItems.GetEntities().Length <= 0)
            {
                continue;
            }
            
            Vector3 touchedWorldPosition = Camera.main.ScreenToWorldPoint(entity.touchBegan.value);
            // Setting Z to 0 keeps the point on the 2D plane; ScreenToWorldPoint otherwise uses
            // the camera's own depth.
            touchedWorldPosition.z = 0;//To have the Z as 0. 
            // A zero direction makes the ray a point test: it hits only colliders that contain the
            // touched point, limited to the given layers.
            RaycastHit2D hit = Physics2D.Raycast(touchedWorldPosition, Vector2.zero, 100f, _layerMask);
            if (hit.collider != null)
            {
                // The hit object must carry an EntityLink; colliders without one are ignored.
                EntityLink entityLink = hit.collider.GetComponent<EntityLink>();

                if (entityLink != null && entityLink.entity.isUseOnTouchBegan && entityLink.entity.isInteractable)
                {
                    entityLink.entity.IsUse(true);
                }
            }
        }
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(InputMatcher.TouchBegan, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return true;
    }
}
