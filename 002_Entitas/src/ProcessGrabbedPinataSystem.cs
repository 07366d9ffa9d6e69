/*
 * When an entity enters the reward phase, switches it from moving to interacting if any pinata is
 * currently grabbed. It also makes every grabbed pinata usable again.
 */
using Entitas;
using System.Collections.Generic;

public class ProcessGrabbedPinataSystem : ReactiveSystem
{
    private Group _pinatas;

    public ProcessGrabbedPinataSystem(Contexts contexts) : base(contexts.game)
    {
        _pinatas = contexts.game.GetGroup(Matcher.AllOf(GameMatcher.Grabbed, GameMatcher.Pinata));
    }

    protected override bool Filter(Entity entity)
    {
        return true;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.RewardPhase, GroupEvent.Added);
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in entities)
        {
            if (_pinatas.GetEntities().Length > 0)
            {
                entity.isMovingPhase = false;
                entity.IsInteractingPhase(true);
            }

            foreach (Entity pinata in _pinatas.GetEntities())
            {
                // Use is cleared before Interactable is set, so the Use-and-Interactable
                // collectors do not fire until the pinata is actually used again. Destroy is also
                // cleared so the pinata stays alive.
                pinata.isDestroy = false;
                pinata.isUse = false;
                pinata.IsInteractable(true);
            }
        }
    }
}
