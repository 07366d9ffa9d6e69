/*
 * Removes entities flagged for destruction from whichever context owns them. One collector spans
 * both the game and pools contexts, which is why GetTrigger returns null: the base constructor
 * already receives the combined collector.
 */
using System.Collections.Generic;
using Entitas;

public class DestroyEntitySystem :ReactiveSystem
{
    private Contexts _contexts;
    
    public DestroyEntitySystem (Contexts contexts) : base(new Collector(
        new [] { contexts.game.GetGroup(GameMatcher.Destroy), contexts.pools.GetGroup(PoolsMatcher.Destroy) },
        new [] { GroupEvent.Added, GroupEvent.Added }))
    {
        _contexts = contexts;
    }
    
    protected override Collector GetTrigger(Context context)
    {
        return null;
    }
    
    protected override bool Filter(Entity entity)
    {
        // Drops entities whose flag was removed again before the batch ran.
        return entity.isDestroy;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            // The combined collector mixes entities from both contexts, so each context is asked
            // whether it owns the entity before destroying it there.
            if (_contexts.game.HasEntity(entity))
            {
                _contexts.game.DestroyEntity(entity);
            }
            
            if (_contexts.pools.HasEntity(entity))
            {
                _contexts.pools.DestroyEntity(entity);
            }
        }
    }
}
