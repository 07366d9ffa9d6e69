/*
 * Saves the player once per batch whenever items receive a View after the tutorial is done,
 * calling AllowToSave before SavePlayer. Ten items spawning together cause a single save.
 */
using Entitas;
using System.Collections.Generic;

public class SaveMachineContentSystem : ReactiveSystem
{
    public SaveMachineContentSystem(Contexts contexts) : base(contexts.game) { }

    protected override void Execute(List<Entity> entities)
    {
        PlayerManager.Instance.AllowToSave();
        PlayerManager.Instance.SavePlayer();
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.View, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return PlayerManager.Instance.IsTutorialDone() && entity.isItem && entity.hasView;
    }
}
