/*
 * Rebuilds the machine's contents from saved data once the data layer reports ready. For each
 * saved record it looks up the definition by id through the matching manager, creates the item
 * entity through the shared helpers, and attaches the saved position and rotation so the item
 * reappears where it was.
 */
using System.Collections.Generic;
using Entitas;

public class LoadMachineContentSystem :ReactiveSystem
{
    private Contexts _contexts;

    public LoadMachineContentSystem (Contexts contexts) : base(contexts.input)
    {
        _contexts = contexts;
    }
    
    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(InputMatcher.DAOReady, GroupEvent.Added);
    }
    
    protected override bool Filter(Entity entity)
    {
        return true;
    }

    protected override void Execute(List<Entity> entities)
    {
        List<ItemData> itemsData = Singleton<PlayerManager>.Instance.GetItemsInTheMachine();

        // With nothing saved, it returns before touching the save flag, so saving stays as it was.
        if (itemsData == null || itemsData.Count <= 0)
        {
            return;
        }
        
        // Saving is turned off before entities are created.
        Singleton<PlayerManager>.Instance.SaveAllowed = false;
        
        foreach (var itemData in itemsData)
        {
            // The type string must match one of these four exact spellings; any other type leaves
            // that record without an entity.
            switch (itemData.itemType)
            {
                case "Egg":
                    Egg egg = Singleton<EggManager>.Instance.GetOneById(itemData.dataId);
                    Entity eggEntity = ItemsHelper.CreateEgg(egg, _contexts.game);
                    
                    // The saved position and rotation are attached after creation, so the item is
                    // placed where it was saved.
                    eggEntity.AddSavedPosition(itemData.position, itemData.rotation);
                    break;
                
                case "Coin":
                    Coin coin = Singleton<CoinManager>.Instance.GetOneById(itemData.dataId);
                    Entity coinEntity = ItemsHelper.CreateCoin(coin, _contexts.game);
                    
                    coinEntity.AddSavedPosition(itemData.position, itemData.rotation);
                    break;
                
                case "Gem":
                    // Gem definitions come from GemManagar, the same manager the reward code uses.
                    Gem gem = Singleton<GemManagar>.Instance.GetOneById(itemData.dataId);
                    Entity gemEntity = ItemsHelper.CreateGem(gem, _contexts.game);
                    
                    gemEntity.AddSavedPosition(itemData.position, itemData.rotation);
                    break;
                
                case "Pinata":
                    Pinata pinata = Singleton<PinataManager>.Instance.GetOneById(itemData.dataId);
                    Entity pinataEntity = ItemsHelper.CreatePinata(pinata, _contexts.game);
                    
                    pinataEntity.AddSavedPosition(itemData.position, itemData.rotation);
                    break;
                
                default:
                    break;
            }
        }
    }
}
