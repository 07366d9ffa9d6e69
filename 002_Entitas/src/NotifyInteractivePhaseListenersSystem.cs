/*
 * Tells every registered interacting-phase listener that the interacting phase began. The trigger
 * is the flag being added to a game entity, and listeners come from a group cached in the
 * constructor.
 */
using System.Collections.Generic;
using Entitas;

public class NotifyInteractivePhaseListenersSystem :ReactiveSystem
{
    private Contexts _contexts;
    private Group _listeners;

    public NotifyInteractivePhaseListenersSystem (Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
        _listeners = _contexts.game.GetGroup(GameMatcher.InteractingPhaseListener);
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.InteractingPhase, GroupEvent.Added);
    }
    
    protected override bool Filter(Entity entity)
    {
        // The flag must still be present and the entity must not be flagged for destruction for
        // the event to fire.
        return entity.isInteractingPhase && !entity.isDestroy;
    }

    /// <summary>
    /// Listeners are called once per batch, not once per triggering entity.
    /// </summary>
    protected override void Execute(List<Entity> entities)
    {   
        foreach (var entity in _listeners.GetEntities())
        {
            // Entities without a listener component are passed over.
            if (entity == null || entity.interactingPhaseListener == null)
            {
                continue;
            }
            
            entity.interactingPhaseListener.value.InteractingPhase();
        }
    }
}
