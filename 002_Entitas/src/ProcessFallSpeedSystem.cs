/*
 * Each frame, gets a snapshot of the game entities that carry both a fall speed and a position and
 * iterates over them.
 */
using Entitas;

public class ProcessFallSpeedSystem :IExecuteSystem
{
    private Group _fallingGroup;

    public ProcessFallSpeedSystem (Contexts contexts)
    {
        _fallingGroup = contexts.game.GetGroup(Matcher.AllOf(GameMatcher.FallSpeed, GameMatcher.Position));
    }
    
    public void Execute()
    {
        var entities = _fallingGroup.GetEntities();

        foreach (var e in entities)
        {
        }
    }
}
