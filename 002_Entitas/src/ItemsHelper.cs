/*
 * Builds item entities from data definitions and reads them back as ItemData snapshots. Each
 * Create method tags a new entity as Item plus its kind and stores the prefab name and data id. It
 * uses the entity's creation index as the EntityId, so index 42 gives "42". GetItems collects live
 * items that have a View and a DataId, skipping any marked Destroy.
 */
using Entitas;
using System.Collections.Generic;

public static class ItemsHelper
{
    public static List<ItemData> GetItems()
    {
        List<ItemData> items = new List<ItemData>();
        // The group requires View and DataId, so items not yet given a view are left out of the
        // snapshot.
        Entity[] itemEntities = Contexts.sharedInstance.game.GetGroup(Matcher.AllOf(GameMatcher.Item, GameMatcher.View, GameMatcher.DataId)).GetEntities();

        for (int i = 0; i < itemEntities.Length; i++)
        {
            if (!itemEntities[i].isDestroy)
            {
                ItemData itemData = new ItemData();
                itemData.position = itemEntities[i].view.value.position;
                itemData.rotation = itemEntities[i].view.value.transform.rotation;
                itemData.dataId = itemEntities[i].dataId.value;
                // The checks run in order and later matches overwrite earlier ones, so an entity
                // flagged as both Egg and Coin is reported as Coin.
                if (itemEntities[i].isEgg)
                {
                    itemData.itemType = "Egg";
                }
                if (itemEntities[i].isGem)
                {
                    itemData.itemType = "Gem";
                }
                if (itemEntities[i].isCoin)
                {
                    itemData.itemType = "Coin";
                }
                // An entity counts as a pinata only while it is not Interactable.
                if (itemEntities[i].isPinata && !itemEntities[i].isInteractable)
                {
                    itemData.itemType = "Pinata";
                }

                items.Add(itemData);
            }
        }

        return items;
    }

    public static Entity CreateEgg(Egg item, Context context)
    {
        Entity egg = context.CreateEntity();

        egg.AddPrefabName(item.minigameAsset)
           .IsItem(true)
           .IsEgg(true)
           .AddEntityId(egg._creationIndex.ToString())
           .AddDataId(item.id);

        return egg;
    }

    public static Entity CreateCoin(Coin item, Context context)
    {
        Entity coin = context.CreateEntity();

        coin.AddPrefabName(item.minigameAsset)
            .IsItem(true)
            .IsCoin(true)
            .AddDataId(item.id)
            .AddEntityId(coin._creationIndex.ToString());

        return coin;
    }

    public static Entity CreateGem(Gem item, Context context)
    {
        Entity gem = context.CreateEntity();

        gem.AddPrefabName(item.minigameAsset)
            .IsItem(true)
            .IsGem(true)
            .AddDataId(item.id)
            .AddEntityId(gem._creationIndex.ToString());

        return gem;
    }

    public static Entity CreatePinata(Pinata item, Context context)
    {
        Entity pinata = context.CreateEntity();

        // Pinatas are also flagged UseOnTouchBegan and given an OnInteractableVfx path, a RewardId
        // and a UsesAmount that starts at maxTaps.
        pinata.AddPrefabName(item.minigameAsset).IsItem(true).IsPinata(true).IsUseOnTouchBegan(true)
            .AddOnInteractableVfx("MiniGame/Particles/ArrowIndicator")
            .AddRewardId(item.rewardId)
            .AddUsesAmount(item.maxTaps)
            .AddDataId(item.id)
            .AddEntityId(pinata._creationIndex.ToString());

        // OnDestroyVfx is added only when the definition's value differs from string.Empty.
        if (item.OnDestroyVfx != string.Empty)
        {
            pinata.AddOnDestroyVfx(item.OnDestroyVfx);
        }

        return pinata;
    }
}
