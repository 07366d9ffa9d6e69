/*
 * Starts the claw's drop when the grab button is pressed. Each press is an input entity: while a
 * reset is running the whole batch is ignored; otherwise each press is consumed, and the player
 * switches from moving to falling only if it is moving.
 */
using System.Collections.Generic;
using Entitas;

public class SetFallingPhaseSystem :ReactiveSystem
{
    private Contexts _contexts;
    private Group _reseting;

    public SetFallingPhaseSystem (Contexts contexts) : base(contexts.input)
    {
        _contexts = contexts;
        _reseting = contexts.game.GetGroup(GameMatcher.IsReseting);
    }

    protected override void Execute(List<Entity> entities)
    {
        // A live reset entity blocks the press; the return comes before the loop, so those input
        // entities are not destroyed.
        if (_reseting.GetEntities().Length > 0)
        {
            return;
        }

        Entity playerEntity = _contexts.game.playerEntity;
        
        foreach (var entity in entities)
        {
            // Each press is removed from the input context, so it cannot fire again.
            _contexts.input.DestroyEntity(entity);

            // Presses during any other phase are consumed without effect, so pressing mid-drop
            // does nothing.
            if (playerEntity.isMovingPhase)
            {
                playerEntity.IsMovingPhase(false);
                // Adding the falling flag triggers the falling-phase listeners.
                playerEntity.IsFallingPhase(true);
            }
        }
    }

    protected override bool Filter(Entity entity)
    {
        return entity.isGrabButtonPressed;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(InputMatcher.GrabButtonPressed, GroupEvent.Added);
    }
}
