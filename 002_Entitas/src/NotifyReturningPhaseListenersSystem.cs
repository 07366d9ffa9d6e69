/*
 * Tells every registered returning-phase listener that the returning phase began. The trigger is
 * the flag being added to a game entity, and the listener group is cached once.
 */
using System.Collections.Generic;
using Entitas;

public class NotifyReturningPhaseListenersSystem :ReactiveSystem
{
    private Contexts _contexts;
    private Group _listeners;

    public NotifyReturningPhaseListenersSystem (Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
        _listeners = _contexts.game.GetGroup(GameMatcher.ReturningPhaseListener);
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.ReturningPhase, GroupEvent.Added);
    }
    
    protected override bool Filter(Entity entity)
    {
        // Only checks that the flag is still present when the batch runs.
        return entity.isReturningPhase;
    }

    protected override void Execute(List<Entity> entities)
    {   
        // Every entity in this group carries a listener component, because the group is built on
        // that component, and each one is called once per batch.
        foreach (var entity in _listeners.GetEntities())
        {
            entity.returningPhaseListener.value.ReturningPhase();
        }
    }
}
