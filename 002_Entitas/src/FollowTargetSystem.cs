/*
 * Keeps follower entities pinned to another entity's on-screen object. Each frame it looks up the
 * target by id through the entity index and copies the target view's position into the follower's
 * position.
 */
using Entitas;
using UnityEngine;

public class FollowTargetSystem :IExecuteSystem
{
    private Contexts _contexts;
    private Group _followTarget;

    public FollowTargetSystem (Contexts contexts)
    {
        _contexts = contexts;
        // Followers need a view, a target id and the follow flag to be processed.
        _followTarget = contexts.game.GetGroup(Matcher.AllOf(GameMatcher.FollowTarget, GameMatcher.View, GameMatcher.TargetEntityId));
    }
    
    public void Execute()
    {
        var entities = _followTarget.GetEntities();

        foreach (var entity in entities)
        {
            var target = _contexts.game.GetEntityWithId(entity.targetEntityId.value);

            // When the target no longer exists, the follower stops following and is destroyed in
            // the same frame.
            if (target == null)
            {
                entity.IsFollowTarget(false);
                entity.IsDestroy(true);
                continue;
            }
            
            // The target must have a view component; its transform's world position is copied as
            // is.
            entity.ReplacePosition(target.view.value.position);
        }
    }
}
