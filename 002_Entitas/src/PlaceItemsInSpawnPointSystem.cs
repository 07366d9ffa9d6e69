/*
 * Positions each item when it gets a View. A SavedPosition restores both position and rotation.
 * Without one, the item goes to the Position of a randomly chosen SpawnPoint entity and keeps its
 * current rotation.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class PlaceItemsInSpawnPointSystem : ReactiveSystem
{
    private Group _spawnPoints;

    public PlaceItemsInSpawnPointSystem(Contexts contexts) : base(contexts.game)
    {
        _spawnPoints = contexts.game.GetGroup(GameMatcher.SpawnPoint);
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in entities)
        {
            if (entity.hasSavedPosition)
            {
                entity.view.value.position = entity.savedPosition.position;
                entity.view.value.transform.rotation = entity.savedPosition.rotation;
            }
            else
            {
                Entity[] spawnPoints = _spawnPoints.GetEntities();
                // Integer Random.Range excludes its upper bound, so with three spawn points the
                // index is 0, 1 or 2. At least one SpawnPoint must exist.
                Entity spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
                entity.view.value.position = spawnPoint.position.value;
            }
        }
    }

    protected override bool Filter(Entity entity)
    {
        return entity.hasView && entity.isItem;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.View, GroupEvent.Added);
    }
}
