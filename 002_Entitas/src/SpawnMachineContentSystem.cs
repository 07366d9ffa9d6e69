/*
 * Fills the machine with a fresh set of gems, coins, eggs and piñatas when a spawn request is
 * added. The number of items depends on whether the player already owns every toy for the current
 * machine.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
//  Este sistema es el encargado de invocar el método que creara el contenido de la máquina. 
public class SpawnMachineContentSystem :ReactiveSystem
{
    private Contexts _contexts;

    public SpawnMachineContentSystem (Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.SpawnContent, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        // The filter ignores the request entity and checks only the tutorial, so spawn requests
        // made before the tutorial is done produce nothing.
        return Singleton<PlayerManager>.Instance.IsTutorialDone();
    }

    protected override void Execute(List<Entity> entities)
    {
        //Este es el momento donde hacemos antes del spawneado, todas las consultas a lo sistemas que manejan todo lo respectivo a que objetos deben spawnear.
        //el sistema debe ser capas de recibir los parámetros basándose en cual máquina se encuentra actualmente.

        MachineItemsData items = new MachineItemsData();

        int count = Singleton<ToyManager>.Instance.GetOwnedToysByMachineCount(Singleton<PlayerManager>.Instance.GetCurrentMachine());
        // Owning as many toys in this machine as exist overall counts as a finished collection.
        if (count >= Singleton<ToyManager>.Instance.GetAllToys().Count)
        {
            // Unity's integer Random.Range excludes its upper bound, so this requests between 8
            // and 12 items.
            items = ItemManager.GetItemsForMachine(Random.Range(8, 13));
        }
        else
        {
            // A machine whose collection is not complete always asks for 18.
            items = ItemManager.GetItemsForMachine(18);
        }
        
        // Items are created in a fixed order: gems, coins, eggs, then piñatas.
        for (int i = 0; i < items.gems.Count; i++)
        {
            ItemsHelper.CreateGem(items.gems[i], _contexts.game);
        }
        
        for (int i = 0; i < items.coins.Count; i++)
        {
            ItemsHelper.CreateCoin(items.coins[i], _contexts.game);
        }
        
        for (int i = 0; i < items.eggs.Count; i++)
        {
            ItemsHelper.CreateEgg(items.eggs[i], _contexts.game);
        }

        for (int i = 0; i < items.pinatas.Count; i++)
        {
            ItemsHelper.CreatePinata(items.pinatas[i], _contexts.game);
        }
    }
}
