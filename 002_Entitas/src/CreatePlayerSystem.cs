/*
 * Creates the player entity at startup from the current hat's minigame asset. It swaps that player
 * whenever a CreatePlayer request appears, demoting and destroying the previous player first, and
 * each request entity is then marked Destroy.
 */
using Entitas;
using System.Collections.Generic;

public class CreatePlayerSystem : ReactiveSystem, IInitializeSystem
{
    private Context _context;
    private Entity _currentPlayerEntity;

    public CreatePlayerSystem(Contexts contexts) : base(contexts.game)
    {
        _context = contexts.game;
    }

    public void Initialize()
    {
        GenerateNewPlayer(PlayerManager.Instance.GetCurrentHatDefinition().minigameAsset);
    }

    private void GenerateNewPlayer(string asset)
    {
        // New players start in the moving phase with fall speed 0.4, move speed 0.1 and a zero
        // direction. The asset name serves as both EntityId and PrefabName.
        _currentPlayerEntity = _context.CreateEntity().IsPlayer(true).AddEntityId(asset).AddFallSpeed(0.4f).AddMoveSpeed(0.1f).AddDirection(UnityEngine.Vector3.zero).AddPrefabName(asset).IsMovingPhase(true);
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.CreatePlayer, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return !entity.isDestroy;
    }

    protected override void Execute(List<Entity> entities)
    {
        if (_currentPlayerEntity != null)
        {
            // Player is a single-entity component, so the old player loses it before any new one
            // is created.
            _currentPlayerEntity.IsPlayer(false);
            _currentPlayerEntity.IsDestroy(true);
            _currentPlayerEntity = null;
        }

        foreach (Entity entity in entities)
        {
            GenerateNewPlayer(entity.createPlayer.value);
            entity.IsDestroy(true);
        }
    }
}
