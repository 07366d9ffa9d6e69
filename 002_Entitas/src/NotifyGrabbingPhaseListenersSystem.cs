/*
 * Tells every registered grabbing-phase listener that the grabbing phase began. A collector fires
 * when the flag is added to a game entity, and the listener group is cached when the system is
 * built.
 */
using System.Collections.Generic;
using Entitas;

public class NotifyGrabbingPhaseListenersSystem :ReactiveSystem
{
    private Contexts _contexts;
    private Group _listeners;

    public NotifyGrabbingPhaseListenersSystem (Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
        _listeners = _contexts.game.GetGroup(GameMatcher.GrabbingPhaseListener);
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.GrabbingPhase, GroupEvent.Added);
    }
    
    protected override bool Filter(Entity entity)
    {
        // Ignores entities that no longer carry the flag or are already flagged for destruction.
        return entity.isGrabbingPhase && !entity.isDestroy;
    }

    /// <summary>
    /// One call per listener per batch, however many entities entered the phase at once.
    /// </summary>
    protected override void Execute(List<Entity> entities)
    {   
        foreach (var entity in _listeners.GetEntities())
        {
            // Entries without a listener component or without a listener object are skipped rather
            // than stopping the loop.
            if (entity == null || entity.grabbingPhaseListener == null || entity.grabbingPhaseListener.value == null)
            {
                continue;
            }
            
            entity.grabbingPhaseListener.value.GrabbingPhase();
        }
    }
}
