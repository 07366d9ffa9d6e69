/*
 * Counts each Cooldown down by the frame's deltaTime and removes the component once it drops below
 * zero. A value of 0.05 with 0.02-second frames is removed on the third frame.
 */
using Entitas;

public class CooldownSystem : IExecuteSystem
{
    private Group _gameGroup;

    public CooldownSystem(Contexts contexts)
    {
        _gameGroup = contexts.game.GetGroup(GameMatcher.Cooldown);
    }

    public void Execute()
    {
        foreach (Entity entity in _gameGroup.GetEntities())
        {
            if (entity.hasCooldown)
            {
                entity.cooldown.value -= UnityEngine.Time.deltaTime;

                if (entity.cooldown.value < 0)
                {
                    entity.RemoveCooldown();
                }
            }
        }
    }
}
