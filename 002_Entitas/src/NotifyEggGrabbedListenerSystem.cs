/*
 * Tells every egg-grabbed listener when an egg item becomes grabbed. It fires on the grabbed flag
 * being added, keeps only entities that are items and eggs, and calls each listener once per
 * batch.
 */
using System.Collections.Generic;
using Entitas;

public class NotifyEggGrabbedListenerSystem :ReactiveSystem
{
    private Contexts _contexts;
    private Group _listeners;

    public NotifyEggGrabbedListenerSystem (Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
        _listeners = _contexts.game.GetGroup(GameMatcher.EggGrabbedListener);
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.Grabbed, GroupEvent.Added);
    }
    
    protected override bool Filter(Entity entity)
    {
        // Non-egg grabs, and eggs already moved out of the Item group, do not trigger the
        // notification.
        return entity.isItem && entity.isGrabbed && entity.isEgg;
    }

    protected override void Execute(List<Entity> entities)
    {   
        // Two eggs grabbed in the same frame still produce one call per listener.
        foreach (var entity in _listeners.GetEntities())
        {
            entity.eggGrabbedListener.value.EggGrabbed();
        }
    }
}
