/*
 * When entities gain Use, calls OnUsed on each OnUsedListener whose EntityId string equals the
 * used entity's. A listener with id "7" fires only for entity "7".
 */
using Entitas;
using System.Collections.Generic;

public class NotifyOnUsedListenersSystem : ReactiveSystem
{
    private Group _listeners;

    public NotifyOnUsedListenersSystem(Contexts contexts) : base(contexts.game)
    {
        _listeners = contexts.game.GetGroup(GameMatcher.OnUsedListener);
    }

    protected override bool Filter(Entity entity)
    {
        return entity.hasEntityId;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.Use, GroupEvent.Added);
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity grabbedItem in entities)
        {
            // Listeners need an EntityId as well, because their id is read without a check.
            foreach (Entity listener in _listeners.GetEntities())
            {
                if (listener.entityId.value == grabbedItem.entityId.value)
                {
                    listener.onUsedListener.value.OnUsed();
                }
            }
        }
    }
}
