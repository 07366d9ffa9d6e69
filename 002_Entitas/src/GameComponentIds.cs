/*
 * Gives each Game-context component a fixed index from 0 to 60, with componentNames and
 * componentTypes listing the same components in the same order, so position n in either array
 * describes the constant whose value is n. Contexts.CreateGameContext passes TotalComponents and
 * both arrays to build the Game context. The three lists must change together: inserting a
 * component means renumbering every later constant and inserting its name and type at the same
 * position. Indices belong to this context only, so another ids class can give the same component
 * type its own number.
 */
using Entitas;

public static class GameComponentIds {
    /// <summary>
    /// Destroy, EntityId and ViewportPosition take the first three indices; from Canvas at 3 onward
    /// the names run in case-insensitive alphabetical order, for example FallingPhase (13) before
    /// FallSpeed (15).
    /// </summary>
    public const int Destroy = 0;
    public const int EntityId = 1;
    /// <summary>
    /// ViewportPositionComponent also has index 2 in InputComponentIds, but that is a separate
    /// numbering used by the Input context.
    /// </summary>
    public const int ViewportPosition = 2;
    public const int Canvas = 3;
    public const int CanvasElement = 4;
    public const int Coin = 5;
    public const int Cooldown = 6;
    public const int CreatePlayer = 7;
    public const int DataId = 8;
    public const int Direction = 9;
    public const int DisposeItem = 10;
    public const int Egg = 11;
    public const int EggGrabbedListener = 12;
    public const int FallingPhase = 13;
    public const int FallingPhaseListener = 14;
    public const int FallSpeed = 15;
    public const int FollowTarget = 16;
    public const int Gem = 17;
    public const int GemGrabbedListener = 18;
    public const int Grabbed = 19;
    public const int GrabbingPhase = 20;
    public const int GrabbingPhaseListener = 21;
    public const int GrabbingPosition = 22;
    public const int GrabButtonPressedListener = 23;
    public const int IdlePosition = 24;
    public const int Interactable = 25;
    public const int InteractableListener = 26;
    public const int InteractingPhase = 27;
    public const int InteractingPhaseListener = 28;
    public const int IsReseting = 29;
    public const int Item = 30;
    public const int LifeTime = 31;
    public const int MoveSpeed = 32;
    public const int MovingPhase = 33;
    public const int MovingPhaseListener = 34;
    public const int OnDestroyVfx = 35;
    public const int OnInteractableVfx = 36;
    public const int OnUsedListener = 37;
    public const int OnUseRewardId = 38;
    public const int OnUseVfx = 39;
    public const int ParentEntityId = 40;
    public const int Pinata = 41;
    public const int Player = 42;
    public const int Position = 43;
    public const int PrefabName = 44;
    public const int ResetContent = 45;
    public const int ReturningPhase = 46;
    public const int ReturningPhaseListener = 47;
    public const int RewardId = 48;
    public const int RewardPhase = 49;
    public const int RigidBody2D = 50;
    public const int SavedPosition = 51;
    public const int SpawnContent = 52;
    public const int SpawnPoint = 53;
    public const int TargetEntityId = 54;
    public const int TargetId = 55;
    public const int Text = 56;
    public const int Use = 57;
    public const int UseOnTouchBegan = 58;
    public const int UsesAmount = 59;
    /// <summary>
    /// View holds the highest index, so TotalComponents is 60 + 1.
    /// </summary>
    public const int View = 60;

    /// <summary>
    /// Passed as the Game context's component count; it must equal one more than the highest index
    /// and the length of both arrays, which is 61 here.
    /// </summary>
    public const int TotalComponents = 61;

    /// <summary>
    /// Entry n is the name for index n, for example Coin = 5 and "Coin" is the sixth entry, at
    /// position 5. These names go into the context's ContextInfo.
    /// </summary>
    public static readonly string[] componentNames = {
        "Destroy",
        "EntityId",
        "ViewportPosition",
        "Canvas",
        "CanvasElement",
        "Coin",
        "Cooldown",
        "CreatePlayer",
        "DataId",
        "Direction",
        "DisposeItem",
        "Egg",
        "EggGrabbedListener",
        "FallingPhase",
        "FallingPhaseListener",
        "FallSpeed",
        "FollowTarget",
        "Gem",
        "GemGrabbedListener",
        "Grabbed",
        "GrabbingPhase",
        "GrabbingPhaseListener",
        "GrabbingPosition",
        "GrabButtonPressedListener",
        "IdlePosition",
        "Interactable",
        "InteractableListener",
        "InteractingPhase",
        "InteractingPhaseListener",
        "IsReseting",
        "Item",
        "LifeTime",
        "MoveSpeed",
        "MovingPhase",
        "MovingPhaseListener",
        "OnDestroyVfx",
        "OnInteractableVfx",
        "OnUsedListener",
        "OnUseRewardId",
        "OnUseVfx",
        "ParentEntityId",
        "Pinata",
        "Player",
        "Position",
        "PrefabName",
        "ResetContent",
        "ReturningPhase",
        "ReturningPhaseListener",
        "RewardId",
        "RewardPhase",
        "RigidBody2D",
        "SavedPosition",
        "SpawnContent",
        "SpawnPoint",
        "TargetEntityId",
        "TargetId",
        "Text",
        "Use",
        "UseOnTouchBegan",
        "UsesAmount",
        "View"
    };

    /// <summary>
    /// Entry n is the component class for index n, for example Position = 43 and PositionComponent
    /// sits at position 43. A mismatch here would tie an index to the wrong component type.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(DestroyComponent),
        typeof(EntityIdComponent),
        typeof(ViewportPositionComponent),
        typeof(CanvasComponent),
        typeof(CanvasElementComponent),
        typeof(CoinComponent),
        typeof(CooldownComponent),
        typeof(CreatePlayerComponent),
        typeof(DataIdComponent),
        typeof(DirectionComponent),
        typeof(DisposeItemComponent),
        typeof(EggComponent),
        typeof(EggGrabbedListenerComponent),
        typeof(FallingPhaseComponent),
        typeof(FallingPhaseListenerComponent),
        typeof(FallSpeedComponent),
        typeof(FollowTargetComponent),
        typeof(GemComponent),
        typeof(GemGrabbedListenerComponent),
        typeof(GrabbedComponent),
        typeof(GrabbingPhaseComponent),
        typeof(GrabbingPhaseListenerComponent),
        typeof(GrabbingPositionComponent),
        typeof(GrabButtonPressedListenerComponent),
        typeof(IdlePositionComponent),
        typeof(InteractableComponent),
        typeof(InteractableListenerComponent),
        typeof(InteractingPhaseComponent),
        typeof(InteractingPhaseListenerComponent),
        typeof(IsResetingComponent),
        typeof(ItemComponent),
        typeof(LifeTimeComponent),
        typeof(MoveSpeedComponent),
        typeof(MovingPhaseComponent),
        typeof(MovingPhaseListenerComponent),
        typeof(OnDestroyVfxComponent),
        typeof(OnInteractableVfxComponent),
        typeof(OnUsedListenerComponent),
        typeof(OnUseRewardIdComponent),
        typeof(OnUseVfxComponent),
        typeof(ParentEntityIdComponent),
        typeof(PinataComponent),
        typeof(PlayerComponent),
        typeof(PositionComponent),
        typeof(PrefabNameComponent),
        typeof(ResetContentComponent),
        typeof(ReturningPhaseComponent),
        typeof(ReturningPhaseListenerComponent),
        typeof(RewardIdComponent),
        typeof(RewardPhaseComponent),
        typeof(RigidBody2DComponent),
        typeof(SavedPositionComponent),
        typeof(SpawnContentComponent),
        typeof(SpawnPointComponent),
        typeof(TargetEntityIdComponent),
        typeof(TargetIdComponent),
        typeof(TextComponent),
        typeof(UseComponent),
        typeof(UseOnTouchBeganComponent),
        typeof(UsesAmountComponent),
        typeof(ViewComponent)
    };
}
