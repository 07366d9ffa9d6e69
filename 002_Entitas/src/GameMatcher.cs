/*
 * Supplies one cached Entitas matcher per game component, and each matcher requires exactly one
 * component index taken from GameComponentIds. Every property follows the same pattern. On its
 * first read it builds an all-of matcher for that index, attaches the shared componentNames table
 * so the matcher can report names instead of bare numbers, stores it in its own static field and
 * returns it. Later reads return that same object. There is no setup call and no required read
 * order. The only shared inputs are GameComponentIds and its componentNames member, and the value
 * of componentNames at build time is the one each matcher keeps.
 */
using Entitas;

/// <summary>
/// Every member is static, so an instance of this class carries no data and callers go through the
/// type name, as in GameMatcher.Destroy.
/// </summary>
public class GameMatcher {

    /// <summary>
    /// Stays null until Destroy is first read, then holds the built matcher for as long as the
    /// static field lives, because nothing in this class sets it back to null.
    /// </summary>
    static Entitas.IMatcher _matcherDestroy;

    public static Entitas.IMatcher Destroy {
        get {
            // This null test is the only guard. The first read runs the block below and every
            // later read goes straight to the return.
            if (_matcherDestroy == null) {
                // AllOf with a single index matches any entity that has that component, whatever
                // other components it carries. The result is cast to the concrete Matcher type
                // because the componentNames member set next belongs to that type, not to the
                // interface AllOf returns.
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Destroy);
                // Lets the matcher describe itself with component names rather than raw indices.
                // The names are read from GameComponentIds at this moment, not when the matcher is
                // later used.
                matcher.componentNames = GameComponentIds.componentNames;
                // The field is assigned only after the names are attached, so code that reads the
                // cache later gets a fully prepared matcher.
                _matcherDestroy = matcher;
            }

            // Returns the same instance on every call, so identity comparisons and anything keyed
            // on this matcher stay consistent between reads.
            return _matcherDestroy;
        }
    }

    static Entitas.IMatcher _matcherEntityId;

    /// <summary>
    /// Built the same way as Destroy but from the EntityId index. Only that one index decides a
    /// match, so entities that hold EntityId together with other components still qualify.
    /// </summary>
    public static Entitas.IMatcher EntityId {
        get {
            if (_matcherEntityId == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.EntityId);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherEntityId = matcher;
            }

            return _matcherEntityId;
        }
    }

    static Entitas.IMatcher _matcherViewportPosition;

    /// <summary>
    /// Nothing here is built when the class loads. The AllOf call and the name assignment cost
    /// something only on the first read of ViewportPosition, and never again after that.
    /// </summary>
    public static Entitas.IMatcher ViewportPosition {
        get {
            if (_matcherViewportPosition == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.ViewportPosition);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherViewportPosition = matcher;
            }

            return _matcherViewportPosition;
        }
    }

    static Entitas.IMatcher _matcherCanvas;

    /// <summary>
    /// Canvas has its own cache field, so reading it never builds, replaces or touches any other
    /// matcher in this class.
    /// </summary>
    public static Entitas.IMatcher Canvas {
        get {
            if (_matcherCanvas == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Canvas);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherCanvas = matcher;
            }

            return _matcherCanvas;
        }
    }

    static Entitas.IMatcher _matcherCanvasElement;

    public static Entitas.IMatcher CanvasElement {
        get {
            if (_matcherCanvasElement == null) {
                // The int cast turns the CanvasElement id into the component index the matcher
                // tests. If GameComponentIds gives CanvasElement a different value, this matcher
                // follows it without any change here.
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.CanvasElement);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherCanvasElement = matcher;
            }

            return _matcherCanvasElement;
        }
    }

    static Entitas.IMatcher _matcherCoin;

    /// <summary>
    /// This returns a shared object, so a caller that altered the matcher's members would alter it
    /// for every other user of GameMatcher.Coin.
    /// </summary>
    public static Entitas.IMatcher Coin {
        get {
            if (_matcherCoin == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Coin);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherCoin = matcher;
            }

            return _matcherCoin;
        }
    }

    static Entitas.IMatcher _matcherCooldown;

    /// <summary>
    /// A single-index matcher like this can be merged, for example
    /// Matcher.AllOf(GameMatcher.Cooldown, GameMatcher.Position). Entitas builds a new matcher from
    /// the one index each argument holds, so the merge needs both components and leaves this cached
    /// matcher unchanged.
    /// </summary>
    public static Entitas.IMatcher Cooldown {
        get {
            if (_matcherCooldown == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Cooldown);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherCooldown = matcher;
            }

            return _matcherCooldown;
        }
    }

    static Entitas.IMatcher _matcherCreatePlayer;

    /// <summary>
    /// Follows the same lazy pattern. Its cache is independent, so it can be read before or after
    /// any other property with the same result.
    /// </summary>
    public static Entitas.IMatcher CreatePlayer {
        get {
            if (_matcherCreatePlayer == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.CreatePlayer);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherCreatePlayer = matcher;
            }

            // Cannot return null: when the field was null, the block above has just assigned it a
            // freshly built matcher.
            return _matcherCreatePlayer;
        }
    }

    static Entitas.IMatcher _matcherDataId;

    /// <summary>
    /// The name table attached here is whatever GameComponentIds.componentNames held on this first
    /// read. The matcher keeps that table from then on.
    /// </summary>
    public static Entitas.IMatcher DataId {
        get {
            if (_matcherDataId == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.DataId);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDataId = matcher;
            }

            return _matcherDataId;
        }
    }

    static Entitas.IMatcher _matcherDirection;

    /// <summary>
    /// A later change to GameComponentIds.componentNames reaches this cached matcher only if it
    /// edits the same object the matcher already holds. Assigning a new table afterwards leaves
    /// Direction with the old one.
    /// </summary>
    public static Entitas.IMatcher Direction {
        get {
            if (_matcherDirection == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Direction);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDirection = matcher;
            }

            return _matcherDirection;
        }
    }

    static Entitas.IMatcher _matcherDisposeItem;

    /// <summary>
    /// A group built on this matcher gains an entity when DisposeItem is added to it and drops the
    /// entity again when the component is removed.
    /// </summary>
    public static Entitas.IMatcher DisposeItem {
        get {
            if (_matcherDisposeItem == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.DisposeItem);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDisposeItem = matcher;
            }

            return _matcherDisposeItem;
        }
    }

    static Entitas.IMatcher _matcherEgg;

    /// <summary>
    /// Can be combined as Matcher.AnyOf(GameMatcher.Egg, GameMatcher.Gem) to get a matcher that
    /// accepts entities carrying either component. This cached instance is not modified by that
    /// call.
    /// </summary>
    public static Entitas.IMatcher Egg {
        get {
            if (_matcherEgg == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Egg);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherEgg = matcher;
            }

            return _matcherEgg;
        }
    }

    static Entitas.IMatcher _matcherEggGrabbedListener;

    /// <summary>
    /// Like every getter here, it tests only its own index. An entity needs nothing besides
    /// EggGrabbedListener to match.
    /// </summary>
    public static Entitas.IMatcher EggGrabbedListener {
        get {
            if (_matcherEggGrabbedListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.EggGrabbedListener);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherEggGrabbedListener = matcher;
            }

            return _matcherEggGrabbedListener;
        }
    }

    static Entitas.IMatcher _matcherFallingPhase;

    /// <summary>
    /// If the cast above ever failed, the exception would escape before the field is set. The next
    /// read would then try the whole build again, not return a half-built matcher.
    /// </summary>
    public static Entitas.IMatcher FallingPhase {
        get {
            if (_matcherFallingPhase == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.FallingPhase);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherFallingPhase = matcher;
            }

            return _matcherFallingPhase;
        }
    }

    static Entitas.IMatcher _matcherFallingPhaseListener;

    /// <summary>
    /// The matcher checks only for FallingPhaseListener and does not exclude entities that also
    /// have FallingPhase. Use a NoneOf clause on a combined matcher when that separation is needed.
    /// </summary>
    public static Entitas.IMatcher FallingPhaseListener {
        get {
            if (_matcherFallingPhaseListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.FallingPhaseListener);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherFallingPhaseListener = matcher;
            }

            return _matcherFallingPhaseListener;
        }
    }

    static Entitas.IMatcher _matcherFallSpeed;

    /// <summary>
    /// Built on first access and then reused. Reading FallSpeed inside a frequently called method
    /// costs only the null test after the first time.
    /// </summary>
    public static Entitas.IMatcher FallSpeed {
        get {
            if (_matcherFallSpeed == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.FallSpeed);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherFallSpeed = matcher;
            }

            return _matcherFallSpeed;
        }
    }

    static Entitas.IMatcher _matcherFollowTarget;

    /// <summary>
    /// Matches on component presence alone. An entity's FollowTarget data values play no part in
    /// whether it matches.
    /// </summary>
    public static Entitas.IMatcher FollowTarget {
        get {
            if (_matcherFollowTarget == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.FollowTarget);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherFollowTarget = matcher;
            }

            return _matcherFollowTarget;
        }
    }

    static Entitas.IMatcher _matcherGem;

    /// <summary>
    /// Entities gain or lose a match only by having the Gem component added or removed, so
    /// replacing the component's value does not change membership.
    /// </summary>
    public static Entitas.IMatcher Gem {
        get {
            if (_matcherGem == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Gem);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGem = matcher;
            }

            return _matcherGem;
        }
    }

    static Entitas.IMatcher _matcherGemGrabbedListener;

    /// <summary>
    /// The cache field is static, so one matcher serves every context and every caller in the
    /// process.
    /// </summary>
    public static Entitas.IMatcher GemGrabbedListener {
        get {
            if (_matcherGemGrabbedListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.GemGrabbedListener);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGemGrabbedListener = matcher;
            }

            return _matcherGemGrabbedListener;
        }
    }

    static Entitas.IMatcher _matcherGrabbed;

    /// <summary>
    /// Can be excluded from a wider query with Matcher.AllOf(...).NoneOf(GameMatcher.Grabbed),
    /// which rejects any entity that carries the Grabbed component.
    /// </summary>
    public static Entitas.IMatcher Grabbed {
        get {
            if (_matcherGrabbed == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Grabbed);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGrabbed = matcher;
            }

            return _matcherGrabbed;
        }
    }

    static Entitas.IMatcher _matcherGrabbingPhase;

    /// <summary>
    /// Holds a single index. That keeps it valid as an argument to Entitas matcher merges, which
    /// reject matchers carrying more than one index.
    /// </summary>
    public static Entitas.IMatcher GrabbingPhase {
        get {
            if (_matcherGrabbingPhase == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.GrabbingPhase);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGrabbingPhase = matcher;
            }

            return _matcherGrabbingPhase;
        }
    }

    static Entitas.IMatcher _matcherGrabbingPhaseListener;

    /// <summary>
    /// The name table set inside this getter makes the matcher's text form show the component's
    /// name, which helps when reading logs or debug views of groups.
    /// </summary>
    public static Entitas.IMatcher GrabbingPhaseListener {
        get {
            if (_matcherGrabbingPhaseListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.GrabbingPhaseListener);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGrabbingPhaseListener = matcher;
            }

            return _matcherGrabbingPhaseListener;
        }
    }

    static Entitas.IMatcher _matcherGrabbingPosition;

    /// <summary>
    /// Built from the GrabbingPosition index alone. Requiring a second component means merging with
    /// another matcher, not editing this cached one.
    /// </summary>
    public static Entitas.IMatcher GrabbingPosition {
        get {
            if (_matcherGrabbingPosition == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.GrabbingPosition);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGrabbingPosition = matcher;
            }

            return _matcherGrabbingPosition;
        }
    }

    static Entitas.IMatcher _matcherGrabButtonPressedListener;

    /// <summary>
    /// Reading this property has no side effect beyond filling its own cache field on the first
    /// call.
    /// </summary>
    public static Entitas.IMatcher GrabButtonPressedListener {
        get {
            if (_matcherGrabButtonPressedListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.GrabButtonPressedListener);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGrabButtonPressedListener = matcher;
            }

            return _matcherGrabButtonPressedListener;
        }
    }

    static Entitas.IMatcher _matcherIdlePosition;

    /// <summary>
    /// Independent of the Position and SavedPosition matchers. Each has its own index, so an entity
    /// can match any one of them without the others.
    /// </summary>
    public static Entitas.IMatcher IdlePosition {
        get {
            if (_matcherIdlePosition == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.IdlePosition);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherIdlePosition = matcher;
            }

            return _matcherIdlePosition;
        }
    }

    static Entitas.IMatcher _matcherInteractable;

    /// <summary>
    /// Same lazy build as the rest. The first read creates the all-of matcher, and every later read
    /// hands back that cached object.
    /// </summary>
    public static Entitas.IMatcher Interactable {
        get {
            if (_matcherInteractable == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Interactable);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherInteractable = matcher;
            }

            return _matcherInteractable;
        }
    }

    static Entitas.IMatcher _matcherInteractableListener;

    /// <summary>
    /// The matcher tests for InteractableListener only. Entities with Interactable but without this
    /// component do not match.
    /// </summary>
    public static Entitas.IMatcher InteractableListener {
        get {
            if (_matcherInteractableListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.InteractableListener);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherInteractableListener = matcher;
            }

            return _matcherInteractableListener;
        }
    }

    static Entitas.IMatcher _matcherInteractingPhase;

    /// <summary>
    /// Combining this with other single-index matchers through Matcher.AllOf yields a new matcher
    /// that requires all of their indices at once.
    /// </summary>
    public static Entitas.IMatcher InteractingPhase {
        get {
            if (_matcherInteractingPhase == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.InteractingPhase);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherInteractingPhase = matcher;
            }

            return _matcherInteractingPhase;
        }
    }

    static Entitas.IMatcher _matcherInteractingPhaseListener;

    /// <summary>
    /// The returned object is shared, so any caller setting componentNames or other members on it
    /// would affect every user of InteractingPhaseListener.
    /// </summary>
    public static Entitas.IMatcher InteractingPhaseListener {
        get {
            if (_matcherInteractingPhaseListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.InteractingPhaseListener);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherInteractingPhaseListener = matcher;
            }

            return _matcherInteractingPhaseListener;
        }
    }

    static Entitas.IMatcher _matcherIsReseting;

    /// <summary>
    /// Uses the IsReseting name exactly as GameComponentIds spells it. Both sides must keep the
    /// same spelling for this line to compile.
    /// </summary>
    public static Entitas.IMatcher IsReseting {
        get {
            if (_matcherIsReseting == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.IsReseting);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherIsReseting = matcher;
            }

            return _matcherIsReseting;
        }
    }

    static Entitas.IMatcher _matcherItem;

    /// <summary>
    /// Matches every entity holding Item, regardless of what else the entity holds. Narrow the
    /// result by merging with further matchers where needed.
    /// </summary>
    public static Entitas.IMatcher Item {
        get {
            if (_matcherItem == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Item);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherItem = matcher;
            }

            return _matcherItem;
        }
    }

    static Entitas.IMatcher _matcherLifeTime;

    /// <summary>
    /// Presence of LifeTime decides the match, and the stored value does not. An entity whose value
    /// has reached any number still matches until the component is removed.
    /// </summary>
    public static Entitas.IMatcher LifeTime {
        get {
            if (_matcherLifeTime == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.LifeTime);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherLifeTime = matcher;
            }

            return _matcherLifeTime;
        }
    }

    static Entitas.IMatcher _matcherMoveSpeed;

    /// <summary>
    /// Once built, the matcher stays cached for the rest of the process lifetime, because no member
    /// of this class clears it.
    /// </summary>
    public static Entitas.IMatcher MoveSpeed {
        get {
            if (_matcherMoveSpeed == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.MoveSpeed);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherMoveSpeed = matcher;
            }

            return _matcherMoveSpeed;
        }
    }

    static Entitas.IMatcher _matcherMovingPhase;

    /// <summary>
    /// Built on demand. Reading MovingPhase before the context exists is harmless, because the
    /// getter only creates a matcher object and touches no entity.
    /// </summary>
    public static Entitas.IMatcher MovingPhase {
        get {
            if (_matcherMovingPhase == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.MovingPhase);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherMovingPhase = matcher;
            }

            return _matcherMovingPhase;
        }
    }

    static Entitas.IMatcher _matcherMovingPhaseListener;

    /// <summary>
    /// Tests the MovingPhaseListener index alone. Pair it with other matchers through AllOf or
    /// AnyOf when a query needs more conditions.
    /// </summary>
    public static Entitas.IMatcher MovingPhaseListener {
        get {
            if (_matcherMovingPhaseListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.MovingPhaseListener);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherMovingPhaseListener = matcher;
            }

            return _matcherMovingPhaseListener;
        }
    }

    static Entitas.IMatcher _matcherOnDestroyVfx;

    /// <summary>
    /// An entity matches as soon as OnDestroyVfx is added, and stops matching when that component
    /// is removed.
    /// </summary>
    public static Entitas.IMatcher OnDestroyVfx {
        get {
            if (_matcherOnDestroyVfx == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.OnDestroyVfx);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherOnDestroyVfx = matcher;
            }

            return _matcherOnDestroyVfx;
        }
    }

    static Entitas.IMatcher _matcherOnInteractableVfx;

    /// <summary>
    /// Shares GameComponentIds.componentNames with every other matcher built here, so all of them
    /// report names from the same table.
    /// </summary>
    public static Entitas.IMatcher OnInteractableVfx {
        get {
            if (_matcherOnInteractableVfx == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.OnInteractableVfx);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherOnInteractableVfx = matcher;
            }

            return _matcherOnInteractableVfx;
        }
    }

    static Entitas.IMatcher _matcherOnUsedListener;

    /// <summary>
    /// The first read of OnUsedListener pays for the matcher's creation. Every later read is a
    /// field load after one null test.
    /// </summary>
    public static Entitas.IMatcher OnUsedListener {
        get {
            if (_matcherOnUsedListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.OnUsedListener);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherOnUsedListener = matcher;
            }

            return _matcherOnUsedListener;
        }
    }

    static Entitas.IMatcher _matcherOnUseRewardId;

    /// <summary>
    /// Distinct from the RewardId matcher. Each checks its own index, so an entity with one of them
    /// does not match the other.
    /// </summary>
    public static Entitas.IMatcher OnUseRewardId {
        get {
            if (_matcherOnUseRewardId == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.OnUseRewardId);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherOnUseRewardId = matcher;
            }

            return _matcherOnUseRewardId;
        }
    }

    static Entitas.IMatcher _matcherOnUseVfx;

    /// <summary>
    /// The result can be passed straight to context group lookups, and repeated lookups then
    /// receive the same matcher object every time.
    /// </summary>
    public static Entitas.IMatcher OnUseVfx {
        get {
            if (_matcherOnUseVfx == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.OnUseVfx);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherOnUseVfx = matcher;
            }

            return _matcherOnUseVfx;
        }
    }

    static Entitas.IMatcher _matcherParentEntityId;

    /// <summary>
    /// Matches on presence of ParentEntityId only and does not compare which entity the id points
    /// at.
    /// </summary>
    public static Entitas.IMatcher ParentEntityId {
        get {
            if (_matcherParentEntityId == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.ParentEntityId);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherParentEntityId = matcher;
            }

            return _matcherParentEntityId;
        }
    }

    static Entitas.IMatcher _matcherPinata;

    /// <summary>
    /// Follows the shared pattern with its own cache field. A failure while building another
    /// matcher leaves Pinata unaffected.
    /// </summary>
    public static Entitas.IMatcher Pinata {
        get {
            if (_matcherPinata == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Pinata);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPinata = matcher;
            }

            return _matcherPinata;
        }
    }

    static Entitas.IMatcher _matcherPlayer;

    /// <summary>
    /// Can be merged into larger queries such as Matcher.AllOf(GameMatcher.Player,
    /// GameMatcher.Position), and this cached single-index matcher stays unchanged.
    /// </summary>
    public static Entitas.IMatcher Player {
        get {
            if (_matcherPlayer == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Player);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPlayer = matcher;
            }

            return _matcherPlayer;
        }
    }

    static Entitas.IMatcher _matcherPosition;

    /// <summary>
    /// Entities match by having Position, whatever value it holds. Changing the stored position
    /// does not change whether they match.
    /// </summary>
    public static Entitas.IMatcher Position {
        get {
            if (_matcherPosition == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Position);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    static Entitas.IMatcher _matcherPrefabName;

    /// <summary>
    /// Uses only the PrefabName index. Two entities with different prefab names both match.
    /// </summary>
    public static Entitas.IMatcher PrefabName {
        get {
            if (_matcherPrefabName == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.PrefabName);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPrefabName = matcher;
            }

            return _matcherPrefabName;
        }
    }

    static Entitas.IMatcher _matcherResetContent;

    /// <summary>
    /// Built lazily like the rest. The null test here guards only ResetContent's field.
    /// </summary>
    public static Entitas.IMatcher ResetContent {
        get {
            if (_matcherResetContent == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.ResetContent);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherResetContent = matcher;
            }

            return _matcherResetContent;
        }
    }

    static Entitas.IMatcher _matcherReturningPhase;

    /// <summary>
    /// Can be excluded with NoneOf on a combined matcher when a query must skip entities that carry
    /// ReturningPhase.
    /// </summary>
    public static Entitas.IMatcher ReturningPhase {
        get {
            if (_matcherReturningPhase == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.ReturningPhase);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherReturningPhase = matcher;
            }

            return _matcherReturningPhase;
        }
    }

    static Entitas.IMatcher _matcherReturningPhaseListener;

    /// <summary>
    /// The cached matcher keeps the name table that was current on its first read, and a later
    /// reassignment of that table does not reach it.
    /// </summary>
    public static Entitas.IMatcher ReturningPhaseListener {
        get {
            if (_matcherReturningPhaseListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.ReturningPhaseListener);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherReturningPhaseListener = matcher;
            }

            return _matcherReturningPhaseListener;
        }
    }

    static Entitas.IMatcher _matcherRewardId;

    /// <summary>
    /// Holds one component index, so it works as an argument to AllOf, AnyOf and NoneOf merges.
    /// </summary>
    public static Entitas.IMatcher RewardId {
        get {
            if (_matcherRewardId == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.RewardId);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRewardId = matcher;
            }

            return _matcherRewardId;
        }
    }

    static Entitas.IMatcher _matcherRewardPhase;

    /// <summary>
    /// Returns the same object on every call once built, so comparing two reads of RewardPhase by
    /// reference gives equal results.
    /// </summary>
    public static Entitas.IMatcher RewardPhase {
        get {
            if (_matcherRewardPhase == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.RewardPhase);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRewardPhase = matcher;
            }

            return _matcherRewardPhase;
        }
    }

    static Entitas.IMatcher _matcherRigidBody2D;

    /// <summary>
    /// Tests for the RigidBody2D component's presence only and ignores whatever object the
    /// component holds.
    /// </summary>
    public static Entitas.IMatcher RigidBody2D {
        get {
            if (_matcherRigidBody2D == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.RigidBody2D);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRigidBody2D = matcher;
            }

            return _matcherRigidBody2D;
        }
    }

    static Entitas.IMatcher _matcherSavedPosition;

    /// <summary>
    /// Separate from the Position matcher. An entity can hold SavedPosition without Position and
    /// still match this one.
    /// </summary>
    public static Entitas.IMatcher SavedPosition {
        get {
            if (_matcherSavedPosition == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.SavedPosition);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSavedPosition = matcher;
            }

            return _matcherSavedPosition;
        }
    }

    static Entitas.IMatcher _matcherSpawnContent;

    /// <summary>
    /// Creation is deferred until SpawnContent is first read. Code that never reads it never
    /// allocates the matcher.
    /// </summary>
    public static Entitas.IMatcher SpawnContent {
        get {
            if (_matcherSpawnContent == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.SpawnContent);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSpawnContent = matcher;
            }

            return _matcherSpawnContent;
        }
    }

    static Entitas.IMatcher _matcherSpawnPoint;

    /// <summary>
    /// Matches each entity carrying SpawnPoint. Membership of groups built on it follows additions
    /// and removals of that component.
    /// </summary>
    public static Entitas.IMatcher SpawnPoint {
        get {
            if (_matcherSpawnPoint == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.SpawnPoint);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSpawnPoint = matcher;
            }

            return _matcherSpawnPoint;
        }
    }

    static Entitas.IMatcher _matcherTargetEntityId;

    /// <summary>
    /// Independent of TargetId. The two matchers use different indices and do not match each
    /// other's entities.
    /// </summary>
    public static Entitas.IMatcher TargetEntityId {
        get {
            if (_matcherTargetEntityId == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.TargetEntityId);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherTargetEntityId = matcher;
            }

            return _matcherTargetEntityId;
        }
    }

    static Entitas.IMatcher _matcherTargetId;

    /// <summary>
    /// Checks only whether TargetId is present, not which target its value names.
    /// </summary>
    public static Entitas.IMatcher TargetId {
        get {
            if (_matcherTargetId == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.TargetId);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherTargetId = matcher;
            }

            return _matcherTargetId;
        }
    }

    static Entitas.IMatcher _matcherText;

    /// <summary>
    /// The attached name table lets this matcher show the Text component by name rather than by its
    /// index.
    /// </summary>
    public static Entitas.IMatcher Text {
        get {
            if (_matcherText == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Text);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherText = matcher;
            }

            return _matcherText;
        }
    }

    static Entitas.IMatcher _matcherUse;

    /// <summary>
    /// Can be combined with other matchers into a stricter query. The single index held here keeps
    /// it valid for those merges.
    /// </summary>
    public static Entitas.IMatcher Use {
        get {
            if (_matcherUse == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.Use);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherUse = matcher;
            }

            return _matcherUse;
        }
    }

    static Entitas.IMatcher _matcherUseOnTouchBegan;

    /// <summary>
    /// Built the same way and cached in its own field, so its first read costs one matcher creation
    /// and later reads cost a field load.
    /// </summary>
    public static Entitas.IMatcher UseOnTouchBegan {
        get {
            if (_matcherUseOnTouchBegan == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.UseOnTouchBegan);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherUseOnTouchBegan = matcher;
            }

            return _matcherUseOnTouchBegan;
        }
    }

    static Entitas.IMatcher _matcherUsesAmount;

    /// <summary>
    /// Presence of UsesAmount decides the match. A count stored as zero still matches until the
    /// component is removed.
    /// </summary>
    public static Entitas.IMatcher UsesAmount {
        get {
            if (_matcherUsesAmount == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.UsesAmount);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherUsesAmount = matcher;
            }

            return _matcherUsesAmount;
        }
    }

    static Entitas.IMatcher _matcherView;

    /// <summary>
    /// As with every getter here, the first read builds and caches the matcher and each later read
    /// returns that same View matcher.
    /// </summary>
    public static Entitas.IMatcher View {
        get {
            if (_matcherView == null) {
                var matcher = (Matcher)Matcher.AllOf((int)GameComponentIds.View);
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }
}
