/*
 * Forwards moved touches to every TouchMovedListener in the input context. Each listener is called
 * once per batch of added TouchMoved entities, however many arrived, and receives no position.
 */
using Entitas;
using System.Collections.Generic;

public class NotifyTouchMovedListenersSystem : ReactiveSystem
{
    private Contexts _contexts;
    private Group _listeners;

    public NotifyTouchMovedListenersSystem(Contexts contexts) : base(contexts.input)
    {
        _contexts = contexts;

        _listeners = _contexts.input.GetGroup(InputMatcher.TouchMovedListener);
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(InputMatcher.TouchMoved, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return true;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in _listeners.GetEntities())
        {
            entity.touchMovedListener.value.TouchMoved();
        }
    }
}
