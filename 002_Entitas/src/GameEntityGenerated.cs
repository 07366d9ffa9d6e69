/*
 * Typed accessors over Entitas's index-based component storage, one set per game component, each
 * keyed by its GameComponentIds index. Flag components are switched with an isX property and a
 * chainable IsX(bool) that add or remove one shared instance; valued components get an x getter,
 * hasX, and AddX, ReplaceX and RemoveX, each filling a fresh component from its arguments and
 * returning the entity so calls chain. AddViewSystem uses PrefabName, Position, CanvasElement and
 * View; DestroyViewSystem uses Destroy and View; ConsumeItemWithUsesSystem uses UsesAmount, the
 * phase flags and Context.playerEntity. Context adds single-entity access for Canvas and Player.
 */
using UnityEngine;

namespace Entitas {

    public partial class Entity {

        /// <summary>
        /// One instance serves every entity flagged Destroy, so setting the flag allocates nothing;
        /// any field written on this shared object would show on every flagged entity at once.
        /// </summary>
        static readonly DestroyComponent destroyComponent = new DestroyComponent();

        /// <summary>
        /// Adding this flag is what DestroyViewSystem collects (Destroy, Added): an entity that has
        /// a View gets its scene object unlinked and destroyed. The equality check turns a repeated
        /// true or false into a no-op instead of adding the component twice or removing one that is
        /// absent, both of which Entitas rejects.
        /// </summary>
        public bool isDestroy {
            get { return HasComponent(GameComponentIds.Destroy); }
            set {
                if (value != isDestroy) {
                    if (value) {
                        AddComponent(GameComponentIds.Destroy, destroyComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Destroy);
                    }
                }
            }
        }

        /// <summary>
        /// Chainable form of isDestroy, used as entity.IsDestroy(true) by
        /// ConsumeItemWithUsesSystem; it returns the same entity so further calls can follow.
        /// </summary>
        public Entity IsDestroy(bool value) {
            isDestroy = value;
            return this;
        }

        /// <summary>
        /// The getter casts whatever is stored at the EntityId index; on an entity without that
        /// component Entitas throws instead of returning null, so check hasEntityId first.
        /// </summary>
        public EntityIdComponent entityId { get { return (EntityIdComponent)GetComponent(GameComponentIds.EntityId); } }
        public bool hasEntityId { get { return HasComponent(GameComponentIds.EntityId); } }

        /// <summary>
        /// AddEntityId expects the component to be absent; to change an existing id use
        /// ReplaceEntityId. CreateComponent takes an instance from the pool Entitas keeps for this
        /// index or makes a new one, which is why value is set on every call before the component
        /// is attached.
        /// </summary>
        public Entity AddEntityId(string newValue) {
            var component = CreateComponent<EntityIdComponent>(GameComponentIds.EntityId);
            component.value = newValue;
            return AddComponent(GameComponentIds.EntityId, component);
        }

        /// <summary>
        /// Replace installs a freshly filled component even when the id is unchanged, and adds it
        /// if the entity had none, so it is the call to use when presence is unknown.
        /// </summary>
        public Entity ReplaceEntityId(string newValue) {
            var component = CreateComponent<EntityIdComponent>(GameComponentIds.EntityId);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.EntityId, component);
        }

        /// <summary>
        /// Remove expects the component to be there; calling it on an entity without EntityId is
        /// rejected by Entitas, so guard with hasEntityId when unsure.
        /// </summary>
        public Entity RemoveEntityId() {
            return RemoveComponent(GameComponentIds.EntityId);
        }

        /// <summary>
        /// Vector3 is a struct, so the component keeps its own copy of the vector; changing the
        /// caller's variable afterwards does not reach the entity.
        /// </summary>
        public ViewportPositionComponent viewportPosition { get { return (ViewportPositionComponent)GetComponent(GameComponentIds.ViewportPosition); } }
        public bool hasViewportPosition { get { return HasComponent(GameComponentIds.ViewportPosition); } }

        public Entity AddViewportPosition(Vector3 newValue) {
            var component = CreateComponent<ViewportPositionComponent>(GameComponentIds.ViewportPosition);
            component.value = newValue;
            return AddComponent(GameComponentIds.ViewportPosition, component);
        }

        /// <summary>
        /// A new viewport position has to go through here: writing viewportPosition.value in place
        /// changes the data without notifying the context, so groups and collectors that watch
        /// ViewportPosition would not react.
        /// </summary>
        public Entity ReplaceViewportPosition(Vector3 newValue) {
            var component = CreateComponent<ViewportPositionComponent>(GameComponentIds.ViewportPosition);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.ViewportPosition, component);
        }

        public Entity RemoveViewportPosition() {
            return RemoveComponent(GameComponentIds.ViewportPosition);
        }

        /// <summary>
        /// Canvas is a Unity object, so the component holds a reference to the live canvas rather
        /// than a copy; once that canvas is destroyed the reference compares equal to null in
        /// Unity.
        /// </summary>
        public CanvasComponent canvas { get { return (CanvasComponent)GetComponent(GameComponentIds.Canvas); } }
        public bool hasCanvas { get { return HasComponent(GameComponentIds.Canvas); } }

        /// <summary>
        /// Context.SetCanvas and Context.ReplaceCanvas below call these; putting Canvas on a second
        /// entity directly would break Context.canvasEntity, whose single-entity lookup allows at
        /// most one.
        /// </summary>
        public Entity AddCanvas(Canvas newValue) {
            var component = CreateComponent<CanvasComponent>(GameComponentIds.Canvas);
            component.value = newValue;
            return AddComponent(GameComponentIds.Canvas, component);
        }

        public Entity ReplaceCanvas(Canvas newValue) {
            var component = CreateComponent<CanvasComponent>(GameComponentIds.Canvas);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.Canvas, component);
        }

        /// <summary>
        /// Removes the component only and leaves the entity alive, unlike Context.RemoveCanvas,
        /// which destroys the whole canvas entity.
        /// </summary>
        public Entity RemoveCanvas() {
            return RemoveComponent(GameComponentIds.Canvas);
        }

        /// <summary>
        /// Shared instance for the CanvasElement flag; like every flag here it is added by
        /// reference, never copied per entity.
        /// </summary>
        static readonly CanvasElementComponent canvasElementComponent = new CanvasElementComponent();

        /// <summary>
        /// AddViewSystem reads this while it builds the entity's view: a flagged entity's copy is
        /// placed under the parent that system was given, an unflagged one at scene root unless
        /// that system parents all views. The parent is chosen once, so the flag has to be set
        /// before AddViewSystem runs for the entity; changing it later does not move an existing
        /// view.
        /// </summary>
        public bool isCanvasElement {
            get { return HasComponent(GameComponentIds.CanvasElement); }
            set {
                if (value != isCanvasElement) {
                    if (value) {
                        AddComponent(GameComponentIds.CanvasElement, canvasElementComponent);
                    } else {
                        RemoveComponent(GameComponentIds.CanvasElement);
                    }
                }
            }
        }

        /// <summary>
        /// Chainable setter for CanvasElement; returns the entity so it can sit in the same chain
        /// as AddPrefabName or AddPosition.
        /// </summary>
        public Entity IsCanvasElement(bool value) {
            isCanvasElement = value;
            return this;
        }

        /// <summary>
        /// Coin is a flag: one shared instance, and presence is the whole of its meaning.
        /// </summary>
        static readonly CoinComponent coinComponent = new CoinComponent();

        /// <summary>
        /// Toggling the flag changes at once which groups and matchers include the entity, since it
        /// goes through AddComponent or RemoveComponent.
        /// </summary>
        public bool isCoin {
            get { return HasComponent(GameComponentIds.Coin); }
            set {
                if (value != isCoin) {
                    if (value) {
                        AddComponent(GameComponentIds.Coin, coinComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Coin);
                    }
                }
            }
        }

        public Entity IsCoin(bool value) {
            isCoin = value;
            return this;
        }

        /// <summary>
        /// Cooldown stores a float exactly as given, zero or negative included; none of these
        /// accessors clamp or check it.
        /// </summary>
        public CooldownComponent cooldown { get { return (CooldownComponent)GetComponent(GameComponentIds.Cooldown); } }
        public bool hasCooldown { get { return HasComponent(GameComponentIds.Cooldown); } }

        public Entity AddCooldown(float newValue) {
            var component = CreateComponent<CooldownComponent>(GameComponentIds.Cooldown);
            component.value = newValue;
            return AddComponent(GameComponentIds.Cooldown, component);
        }

        /// <summary>
        /// Replacing with a new number is the notifying path; changing cooldown.value in place
        /// would skip the context's change events.
        /// </summary>
        public Entity ReplaceCooldown(float newValue) {
            var component = CreateComponent<CooldownComponent>(GameComponentIds.Cooldown);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.Cooldown, component);
        }

        public Entity RemoveCooldown() {
            return RemoveComponent(GameComponentIds.Cooldown);
        }

        /// <summary>
        /// CreatePlayer carries one string passed through as given; a null string is stored as
        /// null.
        /// </summary>
        public CreatePlayerComponent createPlayer { get { return (CreatePlayerComponent)GetComponent(GameComponentIds.CreatePlayer); } }
        public bool hasCreatePlayer { get { return HasComponent(GameComponentIds.CreatePlayer); } }

        public Entity AddCreatePlayer(string newValue) {
            var component = CreateComponent<CreatePlayerComponent>(GameComponentIds.CreatePlayer);
            component.value = newValue;
            return AddComponent(GameComponentIds.CreatePlayer, component);
        }

        public Entity ReplaceCreatePlayer(string newValue) {
            var component = CreateComponent<CreatePlayerComponent>(GameComponentIds.CreatePlayer);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.CreatePlayer, component);
        }

        public Entity RemoveCreatePlayer() {
            return RemoveComponent(GameComponentIds.CreatePlayer);
        }

        /// <summary>
        /// DataId is one string value; Add expects it absent and Replace works either way.
        /// </summary>
        public DataIdComponent dataId { get { return (DataIdComponent)GetComponent(GameComponentIds.DataId); } }
        public bool hasDataId { get { return HasComponent(GameComponentIds.DataId); } }

        public Entity AddDataId(string newValue) {
            var component = CreateComponent<DataIdComponent>(GameComponentIds.DataId);
            component.value = newValue;
            return AddComponent(GameComponentIds.DataId, component);
        }

        public Entity ReplaceDataId(string newValue) {
            var component = CreateComponent<DataIdComponent>(GameComponentIds.DataId);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.DataId, component);
        }

        public Entity RemoveDataId() {
            return RemoveComponent(GameComponentIds.DataId);
        }

        /// <summary>
        /// Direction is a Vector3 held by value, so a new direction has to be installed with
        /// ReplaceDirection rather than by changing a vector held elsewhere.
        /// </summary>
        public DirectionComponent direction { get { return (DirectionComponent)GetComponent(GameComponentIds.Direction); } }
        public bool hasDirection { get { return HasComponent(GameComponentIds.Direction); } }

        public Entity AddDirection(Vector3 newValue) {
            var component = CreateComponent<DirectionComponent>(GameComponentIds.Direction);
            component.value = newValue;
            return AddComponent(GameComponentIds.Direction, component);
        }

        public Entity ReplaceDirection(Vector3 newValue) {
            var component = CreateComponent<DirectionComponent>(GameComponentIds.Direction);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.Direction, component);
        }

        public Entity RemoveDirection() {
            return RemoveComponent(GameComponentIds.Direction);
        }

        /// <summary>
        /// Shared instance for the DisposeItem flag.
        /// </summary>
        static readonly DisposeItemComponent disposeItemComponent = new DisposeItemComponent();

        /// <summary>
        /// Same guarded add/remove as the other flags: setting true twice adds the component once,
        /// setting false on an entity without it does nothing.
        /// </summary>
        public bool isDisposeItem {
            get { return HasComponent(GameComponentIds.DisposeItem); }
            set {
                if (value != isDisposeItem) {
                    if (value) {
                        AddComponent(GameComponentIds.DisposeItem, disposeItemComponent);
                    } else {
                        RemoveComponent(GameComponentIds.DisposeItem);
                    }
                }
            }
        }

        public Entity IsDisposeItem(bool value) {
            isDisposeItem = value;
            return this;
        }

        /// <summary>
        /// Shared instance for the Egg flag.
        /// </summary>
        static readonly EggComponent eggComponent = new EggComponent();

        public bool isEgg {
            get { return HasComponent(GameComponentIds.Egg); }
            set {
                if (value != isEgg) {
                    if (value) {
                        AddComponent(GameComponentIds.Egg, eggComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Egg);
                    }
                }
            }
        }

        public Entity IsEgg(bool value) {
            isEgg = value;
            return this;
        }

        /// <summary>
        /// The component holds a reference to an object implementing IEggGrabbedListener, not a
        /// copy, so that object is shared with whoever registered it.
        /// </summary>
        public EggGrabbedListenerComponent eggGrabbedListener { get { return (EggGrabbedListenerComponent)GetComponent(GameComponentIds.EggGrabbedListener); } }
        public bool hasEggGrabbedListener { get { return HasComponent(GameComponentIds.EggGrabbedListener); } }

        /// <summary>
        /// One component index holds one instance, so an entity can carry only one egg-grabbed
        /// listener; Add on an entity that already has one is rejected by Entitas.
        /// </summary>
        public Entity AddEggGrabbedListener(IEggGrabbedListener newValue) {
            var component = CreateComponent<EggGrabbedListenerComponent>(GameComponentIds.EggGrabbedListener);
            component.value = newValue;
            return AddComponent(GameComponentIds.EggGrabbedListener, component);
        }

        /// <summary>
        /// Swaps the registered listener for another in one step; the previous object is no longer
        /// reachable through this entity.
        /// </summary>
        public Entity ReplaceEggGrabbedListener(IEggGrabbedListener newValue) {
            var component = CreateComponent<EggGrabbedListenerComponent>(GameComponentIds.EggGrabbedListener);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.EggGrabbedListener, component);
        }

        public Entity RemoveEggGrabbedListener() {
            return RemoveComponent(GameComponentIds.EggGrabbedListener);
        }

        /// <summary>
        /// Shared instance for the FallingPhase flag; the phase flags are separate components, so
        /// nothing here keeps an entity from carrying several at once.
        /// </summary>
        static readonly FallingPhaseComponent fallingPhaseComponent = new FallingPhaseComponent();

        public bool isFallingPhase {
            get { return HasComponent(GameComponentIds.FallingPhase); }
            set {
                if (value != isFallingPhase) {
                    if (value) {
                        AddComponent(GameComponentIds.FallingPhase, fallingPhaseComponent);
                    } else {
                        RemoveComponent(GameComponentIds.FallingPhase);
                    }
                }
            }
        }

        public Entity IsFallingPhase(bool value) {
            isFallingPhase = value;
            return this;
        }

        /// <summary>
        /// Holds one IFallingPhaseListener reference per entity; registering a second one needs
        /// ReplaceFallingPhaseListener.
        /// </summary>
        public FallingPhaseListenerComponent fallingPhaseListener { get { return (FallingPhaseListenerComponent)GetComponent(GameComponentIds.FallingPhaseListener); } }
        public bool hasFallingPhaseListener { get { return HasComponent(GameComponentIds.FallingPhaseListener); } }

        public Entity AddFallingPhaseListener(IFallingPhaseListener newValue) {
            var component = CreateComponent<FallingPhaseListenerComponent>(GameComponentIds.FallingPhaseListener);
            component.value = newValue;
            return AddComponent(GameComponentIds.FallingPhaseListener, component);
        }

        public Entity ReplaceFallingPhaseListener(IFallingPhaseListener newValue) {
            var component = CreateComponent<FallingPhaseListenerComponent>(GameComponentIds.FallingPhaseListener);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.FallingPhaseListener, component);
        }

        public Entity RemoveFallingPhaseListener() {
            return RemoveComponent(GameComponentIds.FallingPhaseListener);
        }

        /// <summary>
        /// FallSpeed is a float value with no range check in these accessors.
        /// </summary>
        public FallSpeedComponent fallSpeed { get { return (FallSpeedComponent)GetComponent(GameComponentIds.FallSpeed); } }
        public bool hasFallSpeed { get { return HasComponent(GameComponentIds.FallSpeed); } }

        public Entity AddFallSpeed(float newValue) {
            var component = CreateComponent<FallSpeedComponent>(GameComponentIds.FallSpeed);
            component.value = newValue;
            return AddComponent(GameComponentIds.FallSpeed, component);
        }

        public Entity ReplaceFallSpeed(float newValue) {
            var component = CreateComponent<FallSpeedComponent>(GameComponentIds.FallSpeed);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.FallSpeed, component);
        }

        public Entity RemoveFallSpeed() {
            return RemoveComponent(GameComponentIds.FallSpeed);
        }

        /// <summary>
        /// Shared instance for the FollowTarget flag.
        /// </summary>
        static readonly FollowTargetComponent followTargetComponent = new FollowTargetComponent();

        public bool isFollowTarget {
            get { return HasComponent(GameComponentIds.FollowTarget); }
            set {
                if (value != isFollowTarget) {
                    if (value) {
                        AddComponent(GameComponentIds.FollowTarget, followTargetComponent);
                    } else {
                        RemoveComponent(GameComponentIds.FollowTarget);
                    }
                }
            }
        }

        public Entity IsFollowTarget(bool value) {
            isFollowTarget = value;
            return this;
        }

        /// <summary>
        /// Shared instance for the Gem flag.
        /// </summary>
        static readonly GemComponent gemComponent = new GemComponent();

        public bool isGem {
            get { return HasComponent(GameComponentIds.Gem); }
            set {
                if (value != isGem) {
                    if (value) {
                        AddComponent(GameComponentIds.Gem, gemComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Gem);
                    }
                }
            }
        }

        public Entity IsGem(bool value) {
            isGem = value;
            return this;
        }

        /// <summary>
        /// Holds one IGemGrabbedListener reference per entity, shared rather than copied.
        /// </summary>
        public GemGrabbedListenerComponent gemGrabbedListener { get { return (GemGrabbedListenerComponent)GetComponent(GameComponentIds.GemGrabbedListener); } }
        public bool hasGemGrabbedListener { get { return HasComponent(GameComponentIds.GemGrabbedListener); } }

        public Entity AddGemGrabbedListener(IGemGrabbedListener newValue) {
            var component = CreateComponent<GemGrabbedListenerComponent>(GameComponentIds.GemGrabbedListener);
            component.value = newValue;
            return AddComponent(GameComponentIds.GemGrabbedListener, component);
        }

        public Entity ReplaceGemGrabbedListener(IGemGrabbedListener newValue) {
            var component = CreateComponent<GemGrabbedListenerComponent>(GameComponentIds.GemGrabbedListener);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.GemGrabbedListener, component);
        }

        public Entity RemoveGemGrabbedListener() {
            return RemoveComponent(GameComponentIds.GemGrabbedListener);
        }

        /// <summary>
        /// Shared instance for the Grabbed flag.
        /// </summary>
        static readonly GrabbedComponent grabbedComponent = new GrabbedComponent();

        /// <summary>
        /// Guarded like the other flags, so setting Grabbed to its current state leaves components
        /// and groups untouched.
        /// </summary>
        public bool isGrabbed {
            get { return HasComponent(GameComponentIds.Grabbed); }
            set {
                if (value != isGrabbed) {
                    if (value) {
                        AddComponent(GameComponentIds.Grabbed, grabbedComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Grabbed);
                    }
                }
            }
        }

        public Entity IsGrabbed(bool value) {
            isGrabbed = value;
            return this;
        }

        /// <summary>
        /// Shared instance for the GrabbingPhase flag.
        /// </summary>
        static readonly GrabbingPhaseComponent grabbingPhaseComponent = new GrabbingPhaseComponent();

        public bool isGrabbingPhase {
            get { return HasComponent(GameComponentIds.GrabbingPhase); }
            set {
                if (value != isGrabbingPhase) {
                    if (value) {
                        AddComponent(GameComponentIds.GrabbingPhase, grabbingPhaseComponent);
                    } else {
                        RemoveComponent(GameComponentIds.GrabbingPhase);
                    }
                }
            }
        }

        public Entity IsGrabbingPhase(bool value) {
            isGrabbingPhase = value;
            return this;
        }

        /// <summary>
        /// Holds one IGrabbingPhaseListener reference per entity.
        /// </summary>
        public GrabbingPhaseListenerComponent grabbingPhaseListener { get { return (GrabbingPhaseListenerComponent)GetComponent(GameComponentIds.GrabbingPhaseListener); } }
        public bool hasGrabbingPhaseListener { get { return HasComponent(GameComponentIds.GrabbingPhaseListener); } }

        public Entity AddGrabbingPhaseListener(IGrabbingPhaseListener newValue) {
            var component = CreateComponent<GrabbingPhaseListenerComponent>(GameComponentIds.GrabbingPhaseListener);
            component.value = newValue;
            return AddComponent(GameComponentIds.GrabbingPhaseListener, component);
        }

        public Entity ReplaceGrabbingPhaseListener(IGrabbingPhaseListener newValue) {
            var component = CreateComponent<GrabbingPhaseListenerComponent>(GameComponentIds.GrabbingPhaseListener);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.GrabbingPhaseListener, component);
        }

        public Entity RemoveGrabbingPhaseListener() {
            return RemoveComponent(GameComponentIds.GrabbingPhaseListener);
        }

        /// <summary>
        /// GrabbingPosition stores a Transform reference, so reading
        /// grabbingPosition.value.position gives the live object's current place without any
        /// Replace; only pointing at a different Transform needs ReplaceGrabbingPosition.
        /// </summary>
        public GrabbingPositionComponent grabbingPosition { get { return (GrabbingPositionComponent)GetComponent(GameComponentIds.GrabbingPosition); } }
        public bool hasGrabbingPosition { get { return HasComponent(GameComponentIds.GrabbingPosition); } }

        public Entity AddGrabbingPosition(Transform newValue) {
            var component = CreateComponent<GrabbingPositionComponent>(GameComponentIds.GrabbingPosition);
            component.value = newValue;
            return AddComponent(GameComponentIds.GrabbingPosition, component);
        }

        public Entity ReplaceGrabbingPosition(Transform newValue) {
            var component = CreateComponent<GrabbingPositionComponent>(GameComponentIds.GrabbingPosition);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.GrabbingPosition, component);
        }

        public Entity RemoveGrabbingPosition() {
            return RemoveComponent(GameComponentIds.GrabbingPosition);
        }

        /// <summary>
        /// Holds a reference typed IGrabButtonPressed; one per entity, replaced through
        /// ReplaceGrabButtonPressedListener.
        /// </summary>
        public GrabButtonPressedListenerComponent grabButtonPressedListener { get { return (GrabButtonPressedListenerComponent)GetComponent(GameComponentIds.GrabButtonPressedListener); } }
        public bool hasGrabButtonPressedListener { get { return HasComponent(GameComponentIds.GrabButtonPressedListener); } }

        public Entity AddGrabButtonPressedListener(IGrabButtonPressed newValue) {
            var component = CreateComponent<GrabButtonPressedListenerComponent>(GameComponentIds.GrabButtonPressedListener);
            component.value = newValue;
            return AddComponent(GameComponentIds.GrabButtonPressedListener, component);
        }

        public Entity ReplaceGrabButtonPressedListener(IGrabButtonPressed newValue) {
            var component = CreateComponent<GrabButtonPressedListenerComponent>(GameComponentIds.GrabButtonPressedListener);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.GrabButtonPressedListener, component);
        }

        public Entity RemoveGrabButtonPressedListener() {
            return RemoveComponent(GameComponentIds.GrabButtonPressedListener);
        }

        /// <summary>
        /// IdlePosition is a Vector3 copy taken when the component is added or replaced; later
        /// changes to the source vector do not reach it.
        /// </summary>
        public IdlePositionComponent idlePosition { get { return (IdlePositionComponent)GetComponent(GameComponentIds.IdlePosition); } }
        public bool hasIdlePosition { get { return HasComponent(GameComponentIds.IdlePosition); } }

        public Entity AddIdlePosition(Vector3 newValue) {
            var component = CreateComponent<IdlePositionComponent>(GameComponentIds.IdlePosition);
            component.value = newValue;
            return AddComponent(GameComponentIds.IdlePosition, component);
        }

        /// <summary>
        /// A new idle position must go through Replace so watchers of IdlePosition see the change.
        /// </summary>
        public Entity ReplaceIdlePosition(Vector3 newValue) {
            var component = CreateComponent<IdlePositionComponent>(GameComponentIds.IdlePosition);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.IdlePosition, component);
        }

        public Entity RemoveIdlePosition() {
            return RemoveComponent(GameComponentIds.IdlePosition);
        }

        /// <summary>
        /// Shared instance for the Interactable flag.
        /// </summary>
        static readonly InteractableComponent interactableComponent = new InteractableComponent();

        public bool isInteractable {
            get { return HasComponent(GameComponentIds.Interactable); }
            set {
                if (value != isInteractable) {
                    if (value) {
                        AddComponent(GameComponentIds.Interactable, interactableComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Interactable);
                    }
                }
            }
        }

        public Entity IsInteractable(bool value) {
            isInteractable = value;
            return this;
        }

        /// <summary>
        /// Unlike the other components here whose names end in Listener, this one is a flag and
        /// holds no listener object.
        /// </summary>
        static readonly InteractableListenerComponent interactableListenerComponent = new InteractableListenerComponent();

        public bool isInteractableListener {
            get { return HasComponent(GameComponentIds.InteractableListener); }
            set {
                if (value != isInteractableListener) {
                    if (value) {
                        AddComponent(GameComponentIds.InteractableListener, interactableListenerComponent);
                    } else {
                        RemoveComponent(GameComponentIds.InteractableListener);
                    }
                }
            }
        }

        public Entity IsInteractableListener(bool value) {
            isInteractableListener = value;
            return this;
        }

        /// <summary>
        /// Shared instance for the InteractingPhase flag.
        /// </summary>
        static readonly InteractingPhaseComponent interactingPhaseComponent = new InteractingPhaseComponent();

        /// <summary>
        /// ConsumeItemWithUsesSystem clears this on the player when an item's uses reach 0 or below
        /// and then sets MovingPhase; it clears this one first, since the two flags are independent
        /// components.
        /// </summary>
        public bool isInteractingPhase {
            get { return HasComponent(GameComponentIds.InteractingPhase); }
            set {
                if (value != isInteractingPhase) {
                    if (value) {
                        AddComponent(GameComponentIds.InteractingPhase, interactingPhaseComponent);
                    } else {
                        RemoveComponent(GameComponentIds.InteractingPhase);
                    }
                }
            }
        }

        public Entity IsInteractingPhase(bool value) {
            isInteractingPhase = value;
            return this;
        }

        /// <summary>
        /// Holds one IInteractingPhaseListener reference per entity.
        /// </summary>
        public InteractingPhaseListenerComponent interactingPhaseListener { get { return (InteractingPhaseListenerComponent)GetComponent(GameComponentIds.InteractingPhaseListener); } }
        public bool hasInteractingPhaseListener { get { return HasComponent(GameComponentIds.InteractingPhaseListener); } }

        public Entity AddInteractingPhaseListener(IInteractingPhaseListener newValue) {
            var component = CreateComponent<InteractingPhaseListenerComponent>(GameComponentIds.InteractingPhaseListener);
            component.value = newValue;
            return AddComponent(GameComponentIds.InteractingPhaseListener, component);
        }

        public Entity ReplaceInteractingPhaseListener(IInteractingPhaseListener newValue) {
            var component = CreateComponent<InteractingPhaseListenerComponent>(GameComponentIds.InteractingPhaseListener);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.InteractingPhaseListener, component);
        }

        public Entity RemoveInteractingPhaseListener() {
            return RemoveComponent(GameComponentIds.InteractingPhaseListener);
        }

        /// <summary>
        /// Shared instance for the IsReseting flag, added and removed by isIsReseting.
        /// </summary>
        static readonly IsResetingComponent isResetingComponent = new IsResetingComponent();

        public bool isIsReseting {
            get { return HasComponent(GameComponentIds.IsReseting); }
            set {
                if (value != isIsReseting) {
                    if (value) {
                        AddComponent(GameComponentIds.IsReseting, isResetingComponent);
                    } else {
                        RemoveComponent(GameComponentIds.IsReseting);
                    }
                }
            }
        }

        public Entity IsIsReseting(bool value) {
            isIsReseting = value;
            return this;
        }

        /// <summary>
        /// Shared instance for the Item flag.
        /// </summary>
        static readonly ItemComponent itemComponent = new ItemComponent();

        public bool isItem {
            get { return HasComponent(GameComponentIds.Item); }
            set {
                if (value != isItem) {
                    if (value) {
                        AddComponent(GameComponentIds.Item, itemComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Item);
                    }
                }
            }
        }

        public Entity IsItem(bool value) {
            isItem = value;
            return this;
        }

        /// <summary>
        /// LifeTime is a float stored as given; no range is enforced here.
        /// </summary>
        public LifeTimeComponent lifeTime { get { return (LifeTimeComponent)GetComponent(GameComponentIds.LifeTime); } }
        public bool hasLifeTime { get { return HasComponent(GameComponentIds.LifeTime); } }

        public Entity AddLifeTime(float newValue) {
            var component = CreateComponent<LifeTimeComponent>(GameComponentIds.LifeTime);
            component.value = newValue;
            return AddComponent(GameComponentIds.LifeTime, component);
        }

        /// <summary>
        /// As with the other valued components, Replace builds a new component instead of editing
        /// the current one, so the change is reported to the context.
        /// </summary>
        public Entity ReplaceLifeTime(float newValue) {
            var component = CreateComponent<LifeTimeComponent>(GameComponentIds.LifeTime);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.LifeTime, component);
        }

        public Entity RemoveLifeTime() {
            return RemoveComponent(GameComponentIds.LifeTime);
        }

        /// <summary>
        /// MoveSpeed is a float stored as given.
        /// </summary>
        public MoveSpeedComponent moveSpeed { get { return (MoveSpeedComponent)GetComponent(GameComponentIds.MoveSpeed); } }
        public bool hasMoveSpeed { get { return HasComponent(GameComponentIds.MoveSpeed); } }

        public Entity AddMoveSpeed(float newValue) {
            var component = CreateComponent<MoveSpeedComponent>(GameComponentIds.MoveSpeed);
            component.value = newValue;
            return AddComponent(GameComponentIds.MoveSpeed, component);
        }

        public Entity ReplaceMoveSpeed(float newValue) {
            var component = CreateComponent<MoveSpeedComponent>(GameComponentIds.MoveSpeed);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.MoveSpeed, component);
        }

        public Entity RemoveMoveSpeed() {
            return RemoveComponent(GameComponentIds.MoveSpeed);
        }

        /// <summary>
        /// Shared instance for the MovingPhase flag.
        /// </summary>
        static readonly MovingPhaseComponent movingPhaseComponent = new MovingPhaseComponent();

        /// <summary>
        /// ConsumeItemWithUsesSystem turns this on for the player after clearing InteractingPhase,
        /// once an item's uses run out.
        /// </summary>
        public bool isMovingPhase {
            get { return HasComponent(GameComponentIds.MovingPhase); }
            set {
                if (value != isMovingPhase) {
                    if (value) {
                        AddComponent(GameComponentIds.MovingPhase, movingPhaseComponent);
                    } else {
                        RemoveComponent(GameComponentIds.MovingPhase);
                    }
                }
            }
        }

        public Entity IsMovingPhase(bool value) {
            isMovingPhase = value;
            return this;
        }

        /// <summary>
        /// Holds one IMovingPhaseListener reference per entity.
        /// </summary>
        public MovingPhaseListenerComponent movingPhaseListener { get { return (MovingPhaseListenerComponent)GetComponent(GameComponentIds.MovingPhaseListener); } }
        public bool hasMovingPhaseListener { get { return HasComponent(GameComponentIds.MovingPhaseListener); } }

        public Entity AddMovingPhaseListener(IMovingPhaseListener newValue) {
            var component = CreateComponent<MovingPhaseListenerComponent>(GameComponentIds.MovingPhaseListener);
            component.value = newValue;
            return AddComponent(GameComponentIds.MovingPhaseListener, component);
        }

        public Entity ReplaceMovingPhaseListener(IMovingPhaseListener newValue) {
            var component = CreateComponent<MovingPhaseListenerComponent>(GameComponentIds.MovingPhaseListener);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.MovingPhaseListener, component);
        }

        public Entity RemoveMovingPhaseListener() {
            return RemoveComponent(GameComponentIds.MovingPhaseListener);
        }

        /// <summary>
        /// OnDestroyVfx holds one string, stored as given.
        /// </summary>
        public OnDestroyVfxComponent onDestroyVfx { get { return (OnDestroyVfxComponent)GetComponent(GameComponentIds.OnDestroyVfx); } }
        public bool hasOnDestroyVfx { get { return HasComponent(GameComponentIds.OnDestroyVfx); } }

        public Entity AddOnDestroyVfx(string newValue) {
            var component = CreateComponent<OnDestroyVfxComponent>(GameComponentIds.OnDestroyVfx);
            component.value = newValue;
            return AddComponent(GameComponentIds.OnDestroyVfx, component);
        }

        public Entity ReplaceOnDestroyVfx(string newValue) {
            var component = CreateComponent<OnDestroyVfxComponent>(GameComponentIds.OnDestroyVfx);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.OnDestroyVfx, component);
        }

        public Entity RemoveOnDestroyVfx() {
            return RemoveComponent(GameComponentIds.OnDestroyVfx);
        }

        /// <summary>
        /// OnInteractableVfx holds one string, stored as given.
        /// </summary>
        public OnInteractableVfxComponent onInteractableVfx { get { return (OnInteractableVfxComponent)GetComponent(GameComponentIds.OnInteractableVfx); } }
        public bool hasOnInteractableVfx { get { return HasComponent(GameComponentIds.OnInteractableVfx); } }

        public Entity AddOnInteractableVfx(string newValue) {
            var component = CreateComponent<OnInteractableVfxComponent>(GameComponentIds.OnInteractableVfx);
            component.value = newValue;
            return AddComponent(GameComponentIds.OnInteractableVfx, component);
        }

        public Entity ReplaceOnInteractableVfx(string newValue) {
            var component = CreateComponent<OnInteractableVfxComponent>(GameComponentIds.OnInteractableVfx);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.OnInteractableVfx, component);
        }

        public Entity RemoveOnInteractableVfx() {
            return RemoveComponent(GameComponentIds.OnInteractableVfx);
        }

        /// <summary>
        /// Holds a reference typed OnUsedListener; one per entity, shared rather than copied.
        /// </summary>
        public OnUsedListenerComponent onUsedListener { get { return (OnUsedListenerComponent)GetComponent(GameComponentIds.OnUsedListener); } }
        public bool hasOnUsedListener { get { return HasComponent(GameComponentIds.OnUsedListener); } }

        public Entity AddOnUsedListener(OnUsedListener newValue) {
            var component = CreateComponent<OnUsedListenerComponent>(GameComponentIds.OnUsedListener);
            component.value = newValue;
            return AddComponent(GameComponentIds.OnUsedListener, component);
        }

        public Entity ReplaceOnUsedListener(OnUsedListener newValue) {
            var component = CreateComponent<OnUsedListenerComponent>(GameComponentIds.OnUsedListener);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.OnUsedListener, component);
        }

        public Entity RemoveOnUsedListener() {
            return RemoveComponent(GameComponentIds.OnUsedListener);
        }

        /// <summary>
        /// OnUseRewardId holds one string; Add expects it absent, Replace works either way.
        /// </summary>
        public OnUseRewardIdComponent onUseRewardId { get { return (OnUseRewardIdComponent)GetComponent(GameComponentIds.OnUseRewardId); } }
        public bool hasOnUseRewardId { get { return HasComponent(GameComponentIds.OnUseRewardId); } }

        public Entity AddOnUseRewardId(string newValue) {
            var component = CreateComponent<OnUseRewardIdComponent>(GameComponentIds.OnUseRewardId);
            component.value = newValue;
            return AddComponent(GameComponentIds.OnUseRewardId, component);
        }

        public Entity ReplaceOnUseRewardId(string newValue) {
            var component = CreateComponent<OnUseRewardIdComponent>(GameComponentIds.OnUseRewardId);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.OnUseRewardId, component);
        }

        public Entity RemoveOnUseRewardId() {
            return RemoveComponent(GameComponentIds.OnUseRewardId);
        }

        /// <summary>
        /// OnUseVfx holds one string, stored as given.
        /// </summary>
        public OnUseVfxComponent onUseVfx { get { return (OnUseVfxComponent)GetComponent(GameComponentIds.OnUseVfx); } }
        public bool hasOnUseVfx { get { return HasComponent(GameComponentIds.OnUseVfx); } }

        public Entity AddOnUseVfx(string newValue) {
            var component = CreateComponent<OnUseVfxComponent>(GameComponentIds.OnUseVfx);
            component.value = newValue;
            return AddComponent(GameComponentIds.OnUseVfx, component);
        }

        public Entity ReplaceOnUseVfx(string newValue) {
            var component = CreateComponent<OnUseVfxComponent>(GameComponentIds.OnUseVfx);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.OnUseVfx, component);
        }

        public Entity RemoveOnUseVfx() {
            return RemoveComponent(GameComponentIds.OnUseVfx);
        }

        /// <summary>
        /// ParentEntityId holds one string, stored as given.
        /// </summary>
        public ParentEntityIdComponent parentEntityId { get { return (ParentEntityIdComponent)GetComponent(GameComponentIds.ParentEntityId); } }
        public bool hasParentEntityId { get { return HasComponent(GameComponentIds.ParentEntityId); } }

        public Entity AddParentEntityId(string newValue) {
            var component = CreateComponent<ParentEntityIdComponent>(GameComponentIds.ParentEntityId);
            component.value = newValue;
            return AddComponent(GameComponentIds.ParentEntityId, component);
        }

        public Entity ReplaceParentEntityId(string newValue) {
            var component = CreateComponent<ParentEntityIdComponent>(GameComponentIds.ParentEntityId);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.ParentEntityId, component);
        }

        public Entity RemoveParentEntityId() {
            return RemoveComponent(GameComponentIds.ParentEntityId);
        }

        /// <summary>
        /// Shared instance for the Pinata flag.
        /// </summary>
        static readonly PinataComponent pinataComponent = new PinataComponent();

        public bool isPinata {
            get { return HasComponent(GameComponentIds.Pinata); }
            set {
                if (value != isPinata) {
                    if (value) {
                        AddComponent(GameComponentIds.Pinata, pinataComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Pinata);
                    }
                }
            }
        }

        public Entity IsPinata(bool value) {
            isPinata = value;
            return this;
        }

        /// <summary>
        /// Shared instance for the Player flag.
        /// </summary>
        static readonly PlayerComponent playerComponent = new PlayerComponent();

        /// <summary>
        /// Context.playerEntity finds the single entity with this flag, so at most one entity may
        /// carry it; flagging a second one makes that lookup fail.
        /// </summary>
        public bool isPlayer {
            get { return HasComponent(GameComponentIds.Player); }
            set {
                if (value != isPlayer) {
                    if (value) {
                        AddComponent(GameComponentIds.Player, playerComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Player);
                    }
                }
            }
        }

        public Entity IsPlayer(bool value) {
            isPlayer = value;
            return this;
        }

        /// <summary>
        /// Position is a Vector3 copy. AddViewSystem reads it only while building the view, copying
        /// it to the new object's transform when present.
        /// </summary>
        public PositionComponent position { get { return (PositionComponent)GetComponent(GameComponentIds.Position); } }
        public bool hasPosition { get { return HasComponent(GameComponentIds.Position); } }

        public Entity AddPosition(Vector3 newValue) {
            var component = CreateComponent<PositionComponent>(GameComponentIds.Position);
            component.value = newValue;
            return AddComponent(GameComponentIds.Position, component);
        }

        /// <summary>
        /// Replace is needed for any reader that watches Position; a write to position.value would
        /// change the number without notifying the context.
        /// </summary>
        public Entity ReplacePosition(Vector3 newValue) {
            var component = CreateComponent<PositionComponent>(GameComponentIds.Position);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.Position, component);
        }

        public Entity RemovePosition() {
            return RemoveComponent(GameComponentIds.Position);
        }

        /// <summary>
        /// The value is a Resources path: AddViewSystem collects PrefabName on Added and loads
        /// Resources.Load&lt;GameObject&gt;(value), but only for an entity without a View, so a
        /// replaced name on an entity that already has its view builds no second one.
        /// </summary>
        public PrefabNameComponent prefabName { get { return (PrefabNameComponent)GetComponent(GameComponentIds.PrefabName); } }
        public bool hasPrefabName { get { return HasComponent(GameComponentIds.PrefabName); } }

        public Entity AddPrefabName(string newValue) {
            var component = CreateComponent<PrefabNameComponent>(GameComponentIds.PrefabName);
            component.value = newValue;
            return AddComponent(GameComponentIds.PrefabName, component);
        }

        public Entity ReplacePrefabName(string newValue) {
            var component = CreateComponent<PrefabNameComponent>(GameComponentIds.PrefabName);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.PrefabName, component);
        }

        public Entity RemovePrefabName() {
            return RemoveComponent(GameComponentIds.PrefabName);
        }

        /// <summary>
        /// Shared instance for the ResetContent flag.
        /// </summary>
        static readonly ResetContentComponent resetContentComponent = new ResetContentComponent();

        public bool isResetContent {
            get { return HasComponent(GameComponentIds.ResetContent); }
            set {
                if (value != isResetContent) {
                    if (value) {
                        AddComponent(GameComponentIds.ResetContent, resetContentComponent);
                    } else {
                        RemoveComponent(GameComponentIds.ResetContent);
                    }
                }
            }
        }

        public Entity IsResetContent(bool value) {
            isResetContent = value;
            return this;
        }

        /// <summary>
        /// Shared instance for the ReturningPhase flag.
        /// </summary>
        static readonly ReturningPhaseComponent returningPhaseComponent = new ReturningPhaseComponent();

        public bool isReturningPhase {
            get { return HasComponent(GameComponentIds.ReturningPhase); }
            set {
                if (value != isReturningPhase) {
                    if (value) {
                        AddComponent(GameComponentIds.ReturningPhase, returningPhaseComponent);
                    } else {
                        RemoveComponent(GameComponentIds.ReturningPhase);
                    }
                }
            }
        }

        public Entity IsReturningPhase(bool value) {
            isReturningPhase = value;
            return this;
        }

        /// <summary>
        /// Holds one IReturningPhaseListener reference per entity.
        /// </summary>
        public ReturningPhaseListenerComponent returningPhaseListener { get { return (ReturningPhaseListenerComponent)GetComponent(GameComponentIds.ReturningPhaseListener); } }
        public bool hasReturningPhaseListener { get { return HasComponent(GameComponentIds.ReturningPhaseListener); } }

        public Entity AddReturningPhaseListener(IReturningPhaseListener newValue) {
            var component = CreateComponent<ReturningPhaseListenerComponent>(GameComponentIds.ReturningPhaseListener);
            component.value = newValue;
            return AddComponent(GameComponentIds.ReturningPhaseListener, component);
        }

        public Entity ReplaceReturningPhaseListener(IReturningPhaseListener newValue) {
            var component = CreateComponent<ReturningPhaseListenerComponent>(GameComponentIds.ReturningPhaseListener);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.ReturningPhaseListener, component);
        }

        public Entity RemoveReturningPhaseListener() {
            return RemoveComponent(GameComponentIds.ReturningPhaseListener);
        }

        /// <summary>
        /// RewardId holds one string, stored as given.
        /// </summary>
        public RewardIdComponent rewardId { get { return (RewardIdComponent)GetComponent(GameComponentIds.RewardId); } }
        public bool hasRewardId { get { return HasComponent(GameComponentIds.RewardId); } }

        public Entity AddRewardId(string newValue) {
            var component = CreateComponent<RewardIdComponent>(GameComponentIds.RewardId);
            component.value = newValue;
            return AddComponent(GameComponentIds.RewardId, component);
        }

        public Entity ReplaceRewardId(string newValue) {
            var component = CreateComponent<RewardIdComponent>(GameComponentIds.RewardId);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.RewardId, component);
        }

        public Entity RemoveRewardId() {
            return RemoveComponent(GameComponentIds.RewardId);
        }

        /// <summary>
        /// Shared instance for the RewardPhase flag.
        /// </summary>
        static readonly RewardPhaseComponent rewardPhaseComponent = new RewardPhaseComponent();

        public bool isRewardPhase {
            get { return HasComponent(GameComponentIds.RewardPhase); }
            set {
                if (value != isRewardPhase) {
                    if (value) {
                        AddComponent(GameComponentIds.RewardPhase, rewardPhaseComponent);
                    } else {
                        RemoveComponent(GameComponentIds.RewardPhase);
                    }
                }
            }
        }

        public Entity IsRewardPhase(bool value) {
            isRewardPhase = value;
            return this;
        }

        /// <summary>
        /// Holds a reference to a Rigidbody2D, so the body's live state is read through it; the
        /// component itself is replaced only to point at another body.
        /// </summary>
        public RigidBody2DComponent rigidBody2D { get { return (RigidBody2DComponent)GetComponent(GameComponentIds.RigidBody2D); } }
        public bool hasRigidBody2D { get { return HasComponent(GameComponentIds.RigidBody2D); } }

        public Entity AddRigidBody2D(Rigidbody2D newValue) {
            var component = CreateComponent<RigidBody2DComponent>(GameComponentIds.RigidBody2D);
            component.value = newValue;
            return AddComponent(GameComponentIds.RigidBody2D, component);
        }

        public Entity ReplaceRigidBody2D(Rigidbody2D newValue) {
            var component = CreateComponent<RigidBody2DComponent>(GameComponentIds.RigidBody2D);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.RigidBody2D, component);
        }

        public Entity RemoveRigidBody2D() {
            return RemoveComponent(GameComponentIds.RigidBody2D);
        }

        /// <summary>
        /// The one component here with two fields: Add and Replace take position and rotation
        /// together, so changing one means restating the other.
        /// </summary>
        public SavedPositionComponent savedPosition { get { return (SavedPositionComponent)GetComponent(GameComponentIds.SavedPosition); } }
        public bool hasSavedPosition { get { return HasComponent(GameComponentIds.SavedPosition); } }

        public Entity AddSavedPosition(Vector3 newPosition, Quaternion newRotation) {
            var component = CreateComponent<SavedPositionComponent>(GameComponentIds.SavedPosition);
            component.position = newPosition;
            component.rotation = newRotation;
            return AddComponent(GameComponentIds.SavedPosition, component);
        }

        public Entity ReplaceSavedPosition(Vector3 newPosition, Quaternion newRotation) {
            var component = CreateComponent<SavedPositionComponent>(GameComponentIds.SavedPosition);
            component.position = newPosition;
            component.rotation = newRotation;
            return ReplaceComponent(GameComponentIds.SavedPosition, component);
        }

        public Entity RemoveSavedPosition() {
            return RemoveComponent(GameComponentIds.SavedPosition);
        }

        /// <summary>
        /// Shared instance for the SpawnContent flag.
        /// </summary>
        static readonly SpawnContentComponent spawnContentComponent = new SpawnContentComponent();

        public bool isSpawnContent {
            get { return HasComponent(GameComponentIds.SpawnContent); }
            set {
                if (value != isSpawnContent) {
                    if (value) {
                        AddComponent(GameComponentIds.SpawnContent, spawnContentComponent);
                    } else {
                        RemoveComponent(GameComponentIds.SpawnContent);
                    }
                }
            }
        }

        public Entity IsSpawnContent(bool value) {
            isSpawnContent = value;
            return this;
        }

        /// <summary>
        /// Shared instance for the SpawnPoint flag.
        /// </summary>
        static readonly SpawnPointComponent spawnPointComponent = new SpawnPointComponent();

        public bool isSpawnPoint {
            get { return HasComponent(GameComponentIds.SpawnPoint); }
            set {
                if (value != isSpawnPoint) {
                    if (value) {
                        AddComponent(GameComponentIds.SpawnPoint, spawnPointComponent);
                    } else {
                        RemoveComponent(GameComponentIds.SpawnPoint);
                    }
                }
            }
        }

        public Entity IsSpawnPoint(bool value) {
            isSpawnPoint = value;
            return this;
        }

        /// <summary>
        /// TargetEntityId holds one string, stored as given.
        /// </summary>
        public TargetEntityIdComponent targetEntityId { get { return (TargetEntityIdComponent)GetComponent(GameComponentIds.TargetEntityId); } }
        public bool hasTargetEntityId { get { return HasComponent(GameComponentIds.TargetEntityId); } }

        public Entity AddTargetEntityId(string newValue) {
            var component = CreateComponent<TargetEntityIdComponent>(GameComponentIds.TargetEntityId);
            component.value = newValue;
            return AddComponent(GameComponentIds.TargetEntityId, component);
        }

        public Entity ReplaceTargetEntityId(string newValue) {
            var component = CreateComponent<TargetEntityIdComponent>(GameComponentIds.TargetEntityId);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.TargetEntityId, component);
        }

        public Entity RemoveTargetEntityId() {
            return RemoveComponent(GameComponentIds.TargetEntityId);
        }

        /// <summary>
        /// TargetId holds one string, stored as given.
        /// </summary>
        public TargetIdComponent targetId { get { return (TargetIdComponent)GetComponent(GameComponentIds.TargetId); } }
        public bool hasTargetId { get { return HasComponent(GameComponentIds.TargetId); } }

        public Entity AddTargetId(string newValue) {
            var component = CreateComponent<TargetIdComponent>(GameComponentIds.TargetId);
            component.value = newValue;
            return AddComponent(GameComponentIds.TargetId, component);
        }

        public Entity ReplaceTargetId(string newValue) {
            var component = CreateComponent<TargetIdComponent>(GameComponentIds.TargetId);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.TargetId, component);
        }

        public Entity RemoveTargetId() {
            return RemoveComponent(GameComponentIds.TargetId);
        }

        /// <summary>
        /// Text holds one string; Replace with the same text still installs a new component.
        /// </summary>
        public TextComponent text { get { return (TextComponent)GetComponent(GameComponentIds.Text); } }
        public bool hasText { get { return HasComponent(GameComponentIds.Text); } }

        public Entity AddText(string newValue) {
            var component = CreateComponent<TextComponent>(GameComponentIds.Text);
            component.value = newValue;
            return AddComponent(GameComponentIds.Text, component);
        }

        public Entity ReplaceText(string newValue) {
            var component = CreateComponent<TextComponent>(GameComponentIds.Text);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.Text, component);
        }

        public Entity RemoveText() {
            return RemoveComponent(GameComponentIds.Text);
        }

        /// <summary>
        /// Shared instance for the Use flag.
        /// </summary>
        static readonly UseComponent useComponent = new UseComponent();

        public bool isUse {
            get { return HasComponent(GameComponentIds.Use); }
            set {
                if (value != isUse) {
                    if (value) {
                        AddComponent(GameComponentIds.Use, useComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Use);
                    }
                }
            }
        }

        public Entity IsUse(bool value) {
            isUse = value;
            return this;
        }

        /// <summary>
        /// Shared instance for the UseOnTouchBegan flag.
        /// </summary>
        static readonly UseOnTouchBeganComponent useOnTouchBeganComponent = new UseOnTouchBeganComponent();

        public bool isUseOnTouchBegan {
            get { return HasComponent(GameComponentIds.UseOnTouchBegan); }
            set {
                if (value != isUseOnTouchBegan) {
                    if (value) {
                        AddComponent(GameComponentIds.UseOnTouchBegan, useOnTouchBeganComponent);
                    } else {
                        RemoveComponent(GameComponentIds.UseOnTouchBegan);
                    }
                }
            }
        }

        public Entity IsUseOnTouchBegan(bool value) {
            isUseOnTouchBegan = value;
            return this;
        }

        /// <summary>
        /// ConsumeItemWithUsesSystem collects UsesAmount on Added and, in its Filter, accepts
        /// entities whose value is 0 or less and that are not already flagged Destroy; those are
        /// flagged Destroy.
        /// </summary>
        public UsesAmountComponent usesAmount { get { return (UsesAmountComponent)GetComponent(GameComponentIds.UsesAmount); } }
        public bool hasUsesAmount { get { return HasComponent(GameComponentIds.UsesAmount); } }

        /// <summary>
        /// An item added with a count of 0 is ended on that system's next run; a positive count
        /// just records the uses left.
        /// </summary>
        public Entity AddUsesAmount(int newValue) {
            var component = CreateComponent<UsesAmountComponent>(GameComponentIds.UsesAmount);
            component.value = newValue;
            return AddComponent(GameComponentIds.UsesAmount, component);
        }

        /// <summary>
        /// Lowering the count has to go through here: e.g. ReplaceUsesAmount(0) on an item with 1
        /// use passes that system's Filter (0 &lt;= 0) and the item is flagged Destroy, whereas
        /// writing usesAmount.value in place would not reach its collector. The int can go below
        /// zero; that Filter treats any value of 0 or less alike.
        /// </summary>
        public Entity ReplaceUsesAmount(int newValue) {
            var component = CreateComponent<UsesAmountComponent>(GameComponentIds.UsesAmount);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.UsesAmount, component);
        }

        public Entity RemoveUsesAmount() {
            return RemoveComponent(GameComponentIds.UsesAmount);
        }

        /// <summary>
        /// Set by AddViewSystem to the Transform of the prefab copy; its presence is what keeps
        /// that system from building a second view, and DestroyViewSystem destroys
        /// view.value.gameObject once the entity is flagged Destroy.
        /// </summary>
        public ViewComponent view { get { return (ViewComponent)GetComponent(GameComponentIds.View); } }
        public bool hasView { get { return HasComponent(GameComponentIds.View); } }

        public Entity AddView(Transform newValue) {
            var component = CreateComponent<ViewComponent>(GameComponentIds.View);
            component.value = newValue;
            return AddComponent(GameComponentIds.View, component);
        }

        public Entity ReplaceView(Transform newValue) {
            var component = CreateComponent<ViewComponent>(GameComponentIds.View);
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.View, component);
        }

        /// <summary>
        /// Drops only the reference: the scene object stays in the scene, and the path that
        /// destroys it is DestroyViewSystem.
        /// </summary>
        public Entity RemoveView() {
            return RemoveComponent(GameComponentIds.View);
        }
    }

    public partial class Context {

        /// <summary>
        /// GetSingleEntity gives null when no entity has Canvas and fails when more than one does,
        /// which is why Canvas is meant to live on one entity per context.
        /// </summary>
        public Entity canvasEntity { get { return GetGroup(GameMatcher.Canvas).GetSingleEntity(); } }

        /// <summary>
        /// Reads through canvasEntity, so it needs a canvas entity to exist; check hasCanvas first.
        /// </summary>
        public CanvasComponent canvas { get { return canvasEntity.canvas; } }
        public bool hasCanvas { get { return canvasEntity != null; } }

        /// <summary>
        /// Creates a new entity carrying only Canvas; a second call throws
        /// InvalidOperationException instead of making a second canvas entity that would break the
        /// single-entity lookup.
        /// </summary>
        public Entity SetCanvas(Canvas newValue) {
            if (hasCanvas) {
                throw new System.InvalidOperationException("SetCanvas: the context already has a Canvas entity.");
            }
            return CreateEntity().AddCanvas(newValue);
        }

        /// <summary>
        /// Works whether or not a canvas entity exists: the first call creates one through
        /// SetCanvas, later calls replace the component on that same entity.
        /// </summary>
        public Entity ReplaceCanvas(Canvas newValue) {
            var entity = canvasEntity;
            if (entity == null) {
                return SetCanvas(newValue);
            }

            return entity.ReplaceCanvas(newValue);
        }

        /// <summary>
        /// Destroys the whole canvas entity together with any other components it carries, not just
        /// the Canvas component.
        /// </summary>
        public void RemoveCanvas() {
            DestroyEntity(canvasEntity);
        }

        /// <summary>
        /// ConsumeItemWithUsesSystem reads this and checks for null, since no entity may carry
        /// Player yet.
        /// </summary>
        public Entity playerEntity { get { return GetGroup(GameMatcher.Player).GetSingleEntity(); } }

        /// <summary>
        /// Setting true when no player exists creates a bare entity with only the Player flag, with
        /// no view or position; setting false destroys the whole player entity. Repeating the
        /// current state does nothing.
        /// </summary>
        public bool isPlayer {
            get { return playerEntity != null; }
            set {
                var entity = playerEntity;
                if (value != (entity != null)) {
                    if (value) {
                        CreateEntity().isPlayer = true;
                    } else {
                        DestroyEntity(entity);
                    }
                }
            }
        }
    }
}
