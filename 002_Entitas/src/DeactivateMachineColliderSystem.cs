/*
 * Starts a machine reset when a reset request is added. It turns off saving and the machine
 * collider, moves every current item out of the Item group into the disposal group, creates a
 * short-lived reset entity, and fires a spawn request that refills the machine.
 */
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;

public class DeactivateMachineColliderSystem :ReactiveSystem
{
    private Contexts _contexts;
    private BoxCollider2D _collider;
    private Group _itemsGroup;

    public DeactivateMachineColliderSystem (Contexts contexts, BoxCollider2D collider) : base(contexts.game)
    {
        _contexts = contexts;
        _collider = collider;
        _itemsGroup = contexts.game.GetGroup(GameMatcher.Item);
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.ResetContent, GroupEvent.Added);
    }
    
    protected override bool Filter(Entity entity)
    {
        return true;
    }

    protected override void Execute(List<Entity> entities)
    {
        //Lo primero que tengo que deshabilitar es el guardado
        Singleton<PlayerManager>.Instance.SaveAllowed = false;
        
        foreach (var entity in entities)
        {
            // With the collider off, items can leave the machine while the reset runs.
            _collider.enabled = false;

            // The request entity is used up so the reset runs once per request.
            entity.IsDestroy(true);
        }
        
        foreach (var entity in _itemsGroup.GetEntities())
        {
            // Clearing Item first removes the entity from the item group, so reward and grab logic
            // no longer counts it; the disposal flag lets the activate system destroy it when the
            // reset ends.
            entity.IsItem(false);
            entity.IsDisposeItem(true);
        }
        
        // While this entity carries the reset flag, grab presses are ignored; the removal of the
        // flag later re-enables the collider.
        _contexts.game.CreateEntity().IsIsReseting(true).AddLifeTime(1);
        // The spawn system needs only the add event, not the entity's data, so the entity can be
        // flagged for destruction at once.
        _contexts.game.CreateEntity().IsSpawnContent(true).IsDestroy(true);
    }
}
