/*
 * Counts each LifeTime down by deltaTime and flags the entity Destroy once the value goes below
 * zero. LifeTime is not removed, so the flag is applied again on every later frame.
 */
using Entitas;

public class LifeTimeSystem : IExecuteSystem
{
    private Group _gameGroup;

    public LifeTimeSystem(Contexts contexts)
    {
        _gameGroup = contexts.game.GetGroup(GameMatcher.LifeTime);
    }

    public void Execute()
    {
        foreach (Entity entity in _gameGroup.GetEntities())
        {
            if (entity.hasLifeTime)
            {
                entity.lifeTime.value -= UnityEngine.Time.deltaTime;

                if (entity.lifeTime.value < 0)
                {
                    entity.IsDestroy(true);
                }
            }
        }
    }
}
