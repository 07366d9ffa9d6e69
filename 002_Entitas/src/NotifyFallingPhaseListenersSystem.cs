/*
 * Tells every registered falling-phase listener that the falling phase began. A collector watches
 * for the flag being added to any game entity, and the listener group is cached once in the
 * constructor.
 */
using System.Collections.Generic;
using Entitas;

public class NotifyFallingPhaseListenersSystem :ReactiveSystem
{
    private Contexts _contexts;
    private Group _listeners;

    public NotifyFallingPhaseListenersSystem (Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
        _listeners = _contexts.game.GetGroup(GameMatcher.FallingPhaseListener);
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.FallingPhase, GroupEvent.Added);
    }
    
    /// <summary>
    /// Skips entities that already lost the flag or are about to be destroyed, so a phase set on a
    /// dying entity fires nothing.
    /// </summary>
    protected override bool Filter(Entity entity)
    {
        return entity.isFallingPhase && !entity.isDestroy;
    }

    /// <summary>
    /// Listeners are called once per batch, not once per entity, even when several entities entered
    /// the phase in the same frame.
    /// </summary>
    protected override void Execute(List<Entity> entities)
    {   
        // GetEntities returns a snapshot array, so a listener that adds or removes listeners
        // during its callback does not change this pass.
        foreach (var entity in _listeners.GetEntities())
        {
            if (entity == null || entity.fallingPhaseListener == null || entity.fallingPhaseListener.value == null)
            {
                continue;
            }
            
            entity.fallingPhaseListener.value.FallingPhase();
        }
    }
}
