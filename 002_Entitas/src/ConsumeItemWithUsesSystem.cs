/*
 * Ends an item whose uses run out. Each use lowers the item's uses amount; at zero the item is
 * flagged for destruction and the player, held in the interacting phase while it used the item,
 * goes back to the moving phase so the next round can start.
 */
using System.Collections.Generic;
using Entitas;

public class ConsumeItemWithUsesSystem : ReactiveSystem
{
    private Contexts _contexts;

    public ConsumeItemWithUsesSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.UsesAmount, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return entity.hasUsesAmount && entity.usesAmount.value <= 0 && !entity.isDestroy;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in entities)
        {
            entity.IsDestroy(true);
        }

        Entity player = _contexts.game.playerEntity;
        if (player != null && player.isInteractingPhase)
        {
            player.IsInteractingPhase(false);
            player.IsMovingPhase(true);
        }
    }
}
