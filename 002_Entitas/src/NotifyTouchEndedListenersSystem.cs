/*
 * Forwards ended touches to every TouchEndedListener, calling each once per batch of added
 * TouchEnded entities. The touch position is not passed, and both the listeners and the touches
 * live in the input context.
 */
using Entitas;
using System.Collections.Generic;

public class NotifyTouchEndedListenersSystem : ReactiveSystem
{
    private Contexts _contexts;
    private Group _listeners;

    public NotifyTouchEndedListenersSystem(Contexts contexts) : base(contexts.input)
    {
        _contexts = contexts;

        _listeners = _contexts.input.GetGroup(InputMatcher.TouchEndedListener);
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(InputMatcher.TouchEnded, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return true;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in _listeners.GetEntities())
        {
            entity.touchEndedListener.value.TouchEnded();
        }
    }
}
