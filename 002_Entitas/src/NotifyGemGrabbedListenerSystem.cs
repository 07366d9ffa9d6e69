/*
 * Calls GemGrabbed on every GemGrabbedListener once per batch in which at least one gem item
 * became Grabbed. The grabbed entities themselves are not passed on, so three gems grabbed
 * together produce one call per listener.
 */
using Entitas;
using System.Collections.Generic;

public class NotifyGemGrabbedListenerSystem : ReactiveSystem
{
    private Contexts _contexts;
    private Group _listeners;

    public NotifyGemGrabbedListenerSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;

        _listeners = _contexts.game.GetGroup(GameMatcher.GemGrabbedListener);
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.Grabbed, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return entity.isItem && entity.isGrabbed && entity.isGem;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in _listeners.GetEntities())
        {
            entity.gemGrabbedListener.value.GemGrabbed();
        }
    }
}
