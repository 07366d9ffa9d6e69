/*
 * When the player entity gets its View, moves that view to the given spawn point and records the
 * spawn position as the player's IdlePosition.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class PlaceClawInSpawnPointSystem : ReactiveSystem
{
    private Transform _spawnPoint;

    public PlaceClawInSpawnPointSystem(Contexts contexts, Transform spawnPoint) : base(contexts.game)
    {
        _spawnPoint = spawnPoint;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in entities)
        {
            entity.view.value.position = _spawnPoint.position;
            // Uses Add, so the player must not already have an IdlePosition.
            entity.AddIdlePosition(_spawnPoint.position);
        }
    }

    protected override bool Filter(Entity entity)
    {
        return entity.hasView && entity.isPlayer;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.View, GroupEvent.Added);
    }
}
