/*
 * Steers the player left or right from touch input. When a stationary or moved touch arrives while
 * a stick is in use, the player's Direction x becomes +1 or -1 depending on which side of the
 * stick the touch lies, and y and z are kept. Only the first qualifying touch in a batch is used.
 */
using Entitas;
using System.Collections.Generic;

public class ClawMovementSystem : ReactiveSystem
{
    private Contexts _contexts;

    public ClawMovementSystem(Contexts contexts) : base(contexts.input)
    {
        _contexts = contexts;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(Matcher.AnyOf(InputMatcher.TouchStationary, InputMatcher.TouchMoved), GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return entity.hasTouchStationary || entity.hasTouchMoved;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity touch in entities)
        {
            // Leaves the whole batch, not just this touch, when no StickUsed entity exists.
            if (!_contexts.input.isStickUsed)
            {
                return;
            }

            Entity player = _contexts.game.playerEntity;

            if (player == null)
            {
                break;
            }

            // Direction changes only during the moving or interacting phase, and other touches are
            // skipped.
            if (player.isMovingPhase || player.isInteractingPhase)
            {
                UnityEngine.Vector2 touchPosition;

                if (touch.hasTouchStationary)
                {
                    touchPosition = touch.touchStationary.value;
                }
                else
                {
                    touchPosition = touch.touchMoved.value;
                }

                float normalizedMagnitude;

                // Compares viewport x values. With the stick at 0.5, a touch at viewport x 0.7
                // gives +1 and one at 0.3 gives -1. An equal x counts as left.
                if (UnityEngine.Camera.main.ScreenToViewportPoint(touchPosition).x > _contexts.input.stickUsedEntity.viewportPosition.value.x)
                {
                    normalizedMagnitude = 1f;
                }
                else
                {
                    normalizedMagnitude = -1f;
                }

                player.ReplaceDirection(new UnityEngine.Vector3(normalizedMagnitude, player.direction.value.y, player.direction.value.z));
                break;
            }
        }
    }
}
