/*
 * Tells every registered moving-phase listener that the moving phase began. It fires whenever the
 * flag is added, including when the reward phase hands control back to moving.
 */
using System.Collections.Generic;
using Entitas;

public class NotifyMovingPhaseListenersSystem :ReactiveSystem
{
    private Contexts _contexts;
    private Group _listeners;

    public NotifyMovingPhaseListenersSystem (Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
        _listeners = _contexts.game.GetGroup(GameMatcher.MovingPhaseListener);
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.MovingPhase, GroupEvent.Added);
    }
    
    protected override bool Filter(Entity entity)
    {
        // Entities flagged for destruction, or that dropped the flag before execution, do not
        // trigger a notification.
        return entity.isMovingPhase && !entity.isDestroy;
    }

    /// <summary>
    /// Each listener gets one call per batch.
    /// </summary>
    protected override void Execute(List<Entity> entities)
    {   
        foreach (var entity in _listeners.GetEntities())
        {
            // Listeners missing their component or object are skipped.
            if (entity == null || entity.movingPhaseListener == null || entity.movingPhaseListener.value == null)
            {
                continue;
            }
            
            entity.movingPhaseListener.value.MovingPhase();
        }
    }
}
