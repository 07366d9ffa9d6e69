/*
 * Gives the shared Entitas Entity and Context typed access to the input components, keyed by
 * InputComponentIds. Components that carry data each get a getter, a has check, and Add, Replace
 * and Remove methods that return the entity for chaining. These are Collision, the TouchBegan,
 * TouchEnded, TouchMoved and TouchStationary positions, and the three touch listener slots. The
 * field-less flags DAOReady, GrabButtonPressed and StickUsed become bool properties instead. On
 * Context, DAOReady and StickUsed are also read as single-entity flags through groups built from
 * InputMatcher, so at most one entity is expected to carry each of those two.
 */
using UnityEngine;

namespace Entitas {

    public partial class Entity {

        /// <summary>
        /// Casts whatever GetComponent returns for the Collision index, so read it only when
        /// hasCollision is true.
        /// </summary>
        public CollisionComponent collision { get { return (CollisionComponent)GetComponent(InputComponentIds.Collision); } }
        public bool hasCollision { get { return HasComponent(InputComponentIds.Collision); } }

        /// <summary>
        /// Fills a component obtained from CreateComponent with the emitter id and the Unity
        /// Collision2D, then attaches it. This is for an entity without a Collision;
        /// ReplaceCollision covers both cases.
        /// </summary>
        public Entity AddCollision(string newEmiterId, Collision2D newCollision) {
            var component = CreateComponent<CollisionComponent>(InputComponentIds.Collision);
            component.emiterId = newEmiterId;
            component.collision = newCollision;
            return AddComponent(InputComponentIds.Collision, component);
        }

        /// <summary>
        /// Builds a fresh component like AddCollision and hands it to ReplaceComponent, which takes
        /// the place of any Collision already on the entity.
        /// </summary>
        public Entity ReplaceCollision(string newEmiterId, Collision2D newCollision) {
            var component = CreateComponent<CollisionComponent>(InputComponentIds.Collision);
            component.emiterId = newEmiterId;
            component.collision = newCollision;
            return ReplaceComponent(InputComponentIds.Collision, component);
        }

        /// <summary>
        /// Detaches the Collision and is the counterpart of AddCollision, so call it only when
        /// hasCollision is true.
        /// </summary>
        public Entity RemoveCollision() {
            return RemoveComponent(InputComponentIds.Collision);
        }

        /// <summary>
        /// DAOReady has no fields, so this one shared instance is attached to every entity that
        /// gets the flag instead of a new object each time.
        /// </summary>
        static readonly DAOReadyComponent dAOReadyComponent = new DAOReadyComponent();

        /// <summary>
        /// Reads true exactly when the DAOReady index is present. The setter compares first, so
        /// setting true twice adds only once, and setting false on an unflagged entity removes
        /// nothing.
        /// </summary>
        public bool isDAOReady {
            get { return HasComponent(InputComponentIds.DAOReady); }
            set {
                if (value != isDAOReady) {
                    if (value) {
                        AddComponent(InputComponentIds.DAOReady, dAOReadyComponent);
                    } else {
                        RemoveComponent(InputComponentIds.DAOReady);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining form of the isDAOReady setter: entity.IsDAOReady(true) flags the entity and
        /// returns that same entity.
        /// </summary>
        public Entity IsDAOReady(bool value) {
            isDAOReady = value;
            return this;
        }

        /// <summary>
        /// Shared field-less GrabButtonPressed instance, reused for every entity the flag is set
        /// on.
        /// </summary>
        static readonly GrabButtonPressedComponent grabButtonPressedComponent = new GrabButtonPressedComponent();

        /// <summary>
        /// Guarded add and remove as in isDAOReady. Context defines no single-entity property for
        /// this flag, and nothing here limits it to one entity.
        /// </summary>
        public bool isGrabButtonPressed {
            get { return HasComponent(InputComponentIds.GrabButtonPressed); }
            set {
                if (value != isGrabButtonPressed) {
                    if (value) {
                        AddComponent(InputComponentIds.GrabButtonPressed, grabButtonPressedComponent);
                    } else {
                        RemoveComponent(InputComponentIds.GrabButtonPressed);
                    }
                }
            }
        }

        public Entity IsGrabButtonPressed(bool value) {
            isGrabButtonPressed = value;
            return this;
        }

        /// <summary>
        /// Shared field-less StickUsed instance, reused for every entity the flag is set on.
        /// </summary>
        static readonly StickUsedComponent stickUsedComponent = new StickUsedComponent();

        /// <summary>
        /// Guarded like isDAOReady. Context.isStickUsed below creates or destroys a whole entity
        /// through this flag.
        /// </summary>
        public bool isStickUsed {
            get { return HasComponent(InputComponentIds.StickUsed); }
            set {
                if (value != isStickUsed) {
                    if (value) {
                        AddComponent(InputComponentIds.StickUsed, stickUsedComponent);
                    } else {
                        RemoveComponent(InputComponentIds.StickUsed);
                    }
                }
            }
        }

        public Entity IsStickUsed(bool value) {
            isStickUsed = value;
            return this;
        }

        /// <summary>
        /// The touch-began position is the component's Vector2 value; read it only when
        /// hasTouchBegan is true.
        /// </summary>
        public TouchBeganComponent touchBegan { get { return (TouchBeganComponent)GetComponent(InputComponentIds.TouchBegan); } }
        public bool hasTouchBegan { get { return HasComponent(InputComponentIds.TouchBegan); } }

        /// <summary>
        /// For an entity without TouchBegan. When a later position must overwrite the stored one,
        /// ReplaceTouchBegan is the call to use.
        /// </summary>
        public Entity AddTouchBegan(Vector2 newValue) {
            var component = CreateComponent<TouchBeganComponent>(InputComponentIds.TouchBegan);
            component.value = newValue;
            return AddComponent(InputComponentIds.TouchBegan, component);
        }

        public Entity ReplaceTouchBegan(Vector2 newValue) {
            var component = CreateComponent<TouchBeganComponent>(InputComponentIds.TouchBegan);
            component.value = newValue;
            return ReplaceComponent(InputComponentIds.TouchBegan, component);
        }

        public Entity RemoveTouchBegan() {
            return RemoveComponent(InputComponentIds.TouchBegan);
        }

        /// <summary>
        /// The touch-ended position is the Vector2 value; read it only when hasTouchEnded is true.
        /// </summary>
        public TouchEndedComponent touchEnded { get { return (TouchEndedComponent)GetComponent(InputComponentIds.TouchEnded); } }
        public bool hasTouchEnded { get { return HasComponent(InputComponentIds.TouchEnded); } }

        /// <summary>
        /// Attaches a new TouchEnded carrying the given position; ReplaceTouchEnded overwrites an
        /// existing one instead.
        /// </summary>
        public Entity AddTouchEnded(Vector2 newValue) {
            var component = CreateComponent<TouchEndedComponent>(InputComponentIds.TouchEnded);
            component.value = newValue;
            return AddComponent(InputComponentIds.TouchEnded, component);
        }

        public Entity ReplaceTouchEnded(Vector2 newValue) {
            var component = CreateComponent<TouchEndedComponent>(InputComponentIds.TouchEnded);
            component.value = newValue;
            return ReplaceComponent(InputComponentIds.TouchEnded, component);
        }

        public Entity RemoveTouchEnded() {
            return RemoveComponent(InputComponentIds.TouchEnded);
        }

        /// <summary>
        /// Slot for one ITouchEndedListener. An entity holds a single listener of this kind, so a
        /// second object needs ReplaceTouchEndedListener, which drops the first, or an entity of
        /// its own.
        /// </summary>
        public TouchEndedListenerComponent touchEndedListener { get { return (TouchEndedListenerComponent)GetComponent(InputComponentIds.TouchEndedListener); } }
        public bool hasTouchEndedListener { get { return HasComponent(InputComponentIds.TouchEndedListener); } }

        public Entity AddTouchEndedListener(ITouchEndedListener newValue) {
            var component = CreateComponent<TouchEndedListenerComponent>(InputComponentIds.TouchEndedListener);
            component.value = newValue;
            return AddComponent(InputComponentIds.TouchEndedListener, component);
        }

        public Entity ReplaceTouchEndedListener(ITouchEndedListener newValue) {
            var component = CreateComponent<TouchEndedListenerComponent>(InputComponentIds.TouchEndedListener);
            component.value = newValue;
            return ReplaceComponent(InputComponentIds.TouchEndedListener, component);
        }

        public Entity RemoveTouchEndedListener() {
            return RemoveComponent(InputComponentIds.TouchEndedListener);
        }

        /// <summary>
        /// The touch-moved position is the Vector2 value; read it only when hasTouchMoved is true.
        /// </summary>
        public TouchMovedComponent touchMoved { get { return (TouchMovedComponent)GetComponent(InputComponentIds.TouchMoved); } }
        public bool hasTouchMoved { get { return HasComponent(InputComponentIds.TouchMoved); } }

        /// <summary>
        /// Attaches a new TouchMoved carrying the given position; repeated moves on the same entity
        /// go through ReplaceTouchMoved.
        /// </summary>
        public Entity AddTouchMoved(Vector2 newValue) {
            var component = CreateComponent<TouchMovedComponent>(InputComponentIds.TouchMoved);
            component.value = newValue;
            return AddComponent(InputComponentIds.TouchMoved, component);
        }

        public Entity ReplaceTouchMoved(Vector2 newValue) {
            var component = CreateComponent<TouchMovedComponent>(InputComponentIds.TouchMoved);
            component.value = newValue;
            return ReplaceComponent(InputComponentIds.TouchMoved, component);
        }

        public Entity RemoveTouchMoved() {
            return RemoveComponent(InputComponentIds.TouchMoved);
        }

        /// <summary>
        /// Slot for one ITouchMovedListener, with the same one-listener-per-entity rule as the
        /// touch-ended slot.
        /// </summary>
        public TouchMovedListenerComponent touchMovedListener { get { return (TouchMovedListenerComponent)GetComponent(InputComponentIds.TouchMovedListener); } }
        public bool hasTouchMovedListener { get { return HasComponent(InputComponentIds.TouchMovedListener); } }

        public Entity AddTouchMovedListener(ITouchMovedListener newValue) {
            var component = CreateComponent<TouchMovedListenerComponent>(InputComponentIds.TouchMovedListener);
            component.value = newValue;
            return AddComponent(InputComponentIds.TouchMovedListener, component);
        }

        public Entity ReplaceTouchMovedListener(ITouchMovedListener newValue) {
            var component = CreateComponent<TouchMovedListenerComponent>(InputComponentIds.TouchMovedListener);
            component.value = newValue;
            return ReplaceComponent(InputComponentIds.TouchMovedListener, component);
        }

        public Entity RemoveTouchMovedListener() {
            return RemoveComponent(InputComponentIds.TouchMovedListener);
        }

        /// <summary>
        /// The touch-stationary position is the Vector2 value; read it only when hasTouchStationary
        /// is true.
        /// </summary>
        public TouchStationaryComponent touchStationary { get { return (TouchStationaryComponent)GetComponent(InputComponentIds.TouchStationary); } }
        public bool hasTouchStationary { get { return HasComponent(InputComponentIds.TouchStationary); } }

        public Entity AddTouchStationary(Vector2 newValue) {
            var component = CreateComponent<TouchStationaryComponent>(InputComponentIds.TouchStationary);
            component.value = newValue;
            return AddComponent(InputComponentIds.TouchStationary, component);
        }

        public Entity ReplaceTouchStationary(Vector2 newValue) {
            var component = CreateComponent<TouchStationaryComponent>(InputComponentIds.TouchStationary);
            component.value = newValue;
            return ReplaceComponent(InputComponentIds.TouchStationary, component);
        }

        public Entity RemoveTouchStationary() {
            return RemoveComponent(InputComponentIds.TouchStationary);
        }

        /// <summary>
        /// Slot for one ITouchStationaryListener; a second listener needs Replace or another
        /// entity.
        /// </summary>
        public TouchStationaryListenerComponent touchStationaryListener { get { return (TouchStationaryListenerComponent)GetComponent(InputComponentIds.TouchStationaryListener); } }
        public bool hasTouchStationaryListener { get { return HasComponent(InputComponentIds.TouchStationaryListener); } }

        public Entity AddTouchStationaryListener(ITouchStationaryListener newValue) {
            var component = CreateComponent<TouchStationaryListenerComponent>(InputComponentIds.TouchStationaryListener);
            component.value = newValue;
            return AddComponent(InputComponentIds.TouchStationaryListener, component);
        }

        public Entity ReplaceTouchStationaryListener(ITouchStationaryListener newValue) {
            var component = CreateComponent<TouchStationaryListenerComponent>(InputComponentIds.TouchStationaryListener);
            component.value = newValue;
            return ReplaceComponent(InputComponentIds.TouchStationaryListener, component);
        }

        public Entity RemoveTouchStationaryListener() {
            return RemoveComponent(InputComponentIds.TouchStationaryListener);
        }
    }

    public partial class Context {

        /// <summary>
        /// Looks up the group for InputMatcher.DAOReady and returns its one member, or null when no
        /// entity carries the flag. More than one flagged entity makes GetSingleEntity fail.
        /// </summary>
        public Entity dAOReadyEntity { get { return GetGroup(InputMatcher.DAOReady).GetSingleEntity(); } }

        /// <summary>
        /// True while some entity carries DAOReady. Setting true with none creates a fresh entity
        /// and flags it. Setting false destroys that entity outright, along with any other
        /// components on it. A write that matches the current state does nothing: from false,
        /// setting true makes one entity, and setting true again finds it and adds no second one.
        /// </summary>
        public bool isDAOReady {
            get { return dAOReadyEntity != null; }
            set {
                var entity = dAOReadyEntity;
                if (value != (entity != null)) {
                    if (value) {
                        CreateEntity().isDAOReady = true;
                    } else {
                        DestroyEntity(entity);
                    }
                }
            }
        }

        /// <summary>
        /// Same single-entity lookup as dAOReadyEntity, using the StickUsed group.
        /// </summary>
        public Entity stickUsedEntity { get { return GetGroup(InputMatcher.StickUsed).GetSingleEntity(); } }

        /// <summary>
        /// Same create-or-destroy rule as Context.isDAOReady, so clearing StickUsed here removes
        /// the entity that holds it, not just the flag.
        /// </summary>
        public bool isStickUsed {
            get { return stickUsedEntity != null; }
            set {
                var entity = stickUsedEntity;
                if (value != (entity != null)) {
                    if (value) {
                        CreateEntity().isStickUsed = true;
                    } else {
                        DestroyEntity(entity);
                    }
                }
            }
        }
    }
}
