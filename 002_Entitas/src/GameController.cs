/*
 * Boots and runs the Entitas systems for the claw machine scene. Awake binds the shared contexts
 * and entity indices. Start waits for InitializationManager before building the systems, and once
 * they exist Update runs Execute then Cleanup each frame. ResetMinigame empties the game, input
 * and pools contexts in place without building the systems again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Entitas;

public class GameController : MonoBehaviour
{
    private Systems _systems;

    private Contexts _contexts;

    [SerializeField]
    private Canvas _canvas;

    [SerializeField]
    private Transform _clawSpawnPoint;

    [SerializeField]
    BoxCollider2D _collider;

    [SerializeField]
    private Transform _canvasElementsContainer;

    [SerializeField]
    private LayerMask _usableItemsMask;

    [SerializeField]
    private CurrenciesController _currenciesController;

    #region UNITY
    void Awake()
    {
        _contexts = Contexts.sharedInstance;
        _contexts.SetAllContexts();
        _contexts.AddEntityIndices();
    }

    // Start is called before the first frame update
    IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }

        // The canvas is set before createSystems and Initialize, so any system that reads it
        // during initialization finds it.
        _contexts.game.SetCanvas(_canvas);
        _systems = this.createSystems(_contexts);
        _systems.Initialize();
        // This input entity is created only after the systems are built and initialized, so their
        // reactive collectors are already active when it appears.
        Contexts.sharedInstance.input.CreateEntity().IsDAOReady(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Start is a coroutine that can span several frames, so Update does nothing until the
        // systems exist.
        if (_systems == null)
        {
            return;
        }

        _systems.Execute();
        _systems.Cleanup();
    }

    void OnDestroy()
    {
        if (_systems != null)
        {
            _systems.TearDown();
        }
    }
    #endregion

    #region Interacions
    public void ResetMinigame()
    {
        var entities = _contexts.game.GetGroup(GameMatcher.View);
        foreach (var entity in entities.GetEntities())
        {
            // Views are unlinked first, which releases the retain each EntityLink holds, so those
            // entities are no longer owned by their GameObjects when DestroyAllEntities runs.
            var entityLink = entity.view.value.gameObject.GetEntityLink();
            if (entityLink != null)
            {
                entityLink.Unlink();
            }
        }

        // Indices and groups are dropped, and reactive systems are emptied and deactivated, before
        // any entity is destroyed, so the destruction is neither indexed nor collected; Reset
        // comes last.
        _contexts.game.DeactivateAndRemoveEntityIndices();
        _contexts.input.DeactivateAndRemoveEntityIndices();
        _contexts.pools.DeactivateAndRemoveEntityIndices();
        _contexts.game.ClearGroups();
        _contexts.input.ClearGroups();
        _contexts.pools.ClearGroups();
        _systems.ClearReactiveSystems();
        _systems.DeactivateReactiveSystems();
        _contexts.game.DestroyAllEntities();
        _contexts.input.DestroyAllEntities();
        _contexts.pools.DestroyAllEntities();
        _contexts.game.Reset();
        _contexts.input.Reset();
        _contexts.pools.Reset();
    }
    #endregion

    /// <summary>
    /// Systems run each frame in the order they are added. Input emission comes first, then loading
    /// and spawning, views, use and reward handling, claw phase logic, rendering, saving, timers,
    /// listener notifications and effects. The destroy systems come last, so removal happens after
    /// every other system in the frame.
    /// </summary>
    private Systems createSystems(Contexts contexts)
    {
        // Order of Systems is super important!
        return new Feature("Systems")
            .Add(new EmitInputSystem(contexts))
            .Add(new CreatePlayerSystem(contexts))
            .Add(new LoadMachineContentSystem(contexts))

            .Add(new DeactivateMachineColliderSystem(contexts, _collider))
            .Add(new ActivateMachineColliderSystem(contexts, _collider))

            .Add(new SpawnMachineContentSystem(contexts))
            .Add(new AddViewSystem(contexts, _canvasElementsContainer, false))
            
            .Add(new PlaceClawInSpawnPointSystem(contexts, _clawSpawnPoint))
            .Add(new PlaceItemsInSpawnPointSystem(contexts))

            .Add(new UseOnTouchBeganSystem(contexts, _usableItemsMask))
            .Add(new UsePinataSystem(contexts, _currenciesController))
            .Add(new OnUseRewardSystem(contexts, _currenciesController))

            .Add(new SetFallingPhaseSystem(contexts))
            .Add(new ClawMovementSystem(contexts))

            .Add(new ProcessGrabbedSystem(contexts))
            .Add(new ProcessRewardPhaseSystem(contexts))
            .Add(new ProcessGrabbedPinataSystem(contexts))
            .Add(new FollowTargetSystem(contexts))
            .Add(new RenderPositionSystem(contexts))
            
            .Add(new SaveMachineContentSystem(contexts))

            .Add(new LifeTimeSystem(contexts))
            .Add(new CooldownSystem(contexts))
            .Add(new ConsumeItemWithUsesSystem(contexts))

            .Add(new NotifyTouchStationaryListenersSystem(contexts))
            .Add(new NotifyTouchMovedListenersSystem(contexts))
            .Add(new NotifyTouchEndedListenersSystem(contexts))
            .Add(new NotifyGrabButtonPressedListenersSystem(contexts))
            .Add(new NotifyGrabbingPhaseListenersSystem(contexts))
            .Add(new NotifyReturningPhaseListenersSystem(contexts))
            .Add(new NotifyFallingPhaseListenersSystem(contexts))
            .Add(new NotifyMovingPhaseListenersSystem(contexts))
            .Add(new NotifyInteractivePhaseListenersSystem(contexts))
            .Add(new NotifyOnUsedListenersSystem(contexts))
            .Add(new NotifyEggGrabbedListenerSystem(contexts))
            .Add(new NotifyGemGrabbedListenerSystem(contexts))
            .Add(new OnUseVfxSystem(contexts))
            .Add(new OnDestroyVfxSystem(contexts))
            .Add(new OnInteractableVfxSystem(contexts))

            .Add(new DestroyEntityChildsSystem(contexts))
            .Add(new DestroyViewSystem(contexts))
            .Add(new DestroyEntitySystem(contexts));
    }
}
