/*
 * Builds, once per component, the Entitas matchers for the input components. On first read, each
 * static property creates an AllOf matcher over the single index from InputComponentIds and gives
 * it the component names. It then keeps the matcher in its static field for every later read. The
 * same matcher instance therefore comes back each time, and Context's single-entity properties
 * pass InputMatcher.DAOReady and InputMatcher.StickUsed to GetGroup.
 */
using Entitas;

public class InputMatcher {

    /// <summary>
    /// Null until Collision is first read; after that it holds the cached matcher.
    /// </summary>
    static Entitas.IMatcher _matcherCollision;

    /// <summary>
    /// The first read builds AllOf(Collision) and stores it. A second read finds the field set and
    /// returns that same object.
    /// </summary>
    public static Entitas.IMatcher Collision {
        get {
            if (_matcherCollision == null) {
                // Matcher.AllOf yields an interface; the cast to Matcher is what exposes
                // componentNames.
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.Collision);
                // Lets the matcher show component names instead of bare indices when it is
                // printed.
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherCollision = matcher;
            }

            return _matcherCollision;
        }
    }

    static Entitas.IMatcher _matcherDAOReady;

    /// <summary>
    /// Context.dAOReadyEntity uses this on every read, so its group lookup always gets this one
    /// cached instance.
    /// </summary>
    public static Entitas.IMatcher DAOReady {
        get {
            if (_matcherDAOReady == null) {
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.DAOReady);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherDAOReady = matcher;
            }

            return _matcherDAOReady;
        }
    }

    static Entitas.IMatcher _matcherViewportPosition;

    /// <summary>
    /// Matches entities that carry ViewportPosition and is built the same lazy way as the others.
    /// </summary>
    public static Entitas.IMatcher ViewportPosition {
        get {
            if (_matcherViewportPosition == null) {
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.ViewportPosition);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherViewportPosition = matcher;
            }

            return _matcherViewportPosition;
        }
    }

    static Entitas.IMatcher _matcherGrabButtonPressed;

    /// <summary>
    /// Matcher for the GrabButtonPressed flag. No Context single-entity accessor uses it, so a
    /// group from it may hold any number of entities.
    /// </summary>
    public static Entitas.IMatcher GrabButtonPressed {
        get {
            if (_matcherGrabButtonPressed == null) {
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.GrabButtonPressed);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherGrabButtonPressed = matcher;
            }

            return _matcherGrabButtonPressed;
        }
    }

    static Entitas.IMatcher _matcherStickUsed;

    /// <summary>
    /// The cached matcher that Context.stickUsedEntity groups on.
    /// </summary>
    public static Entitas.IMatcher StickUsed {
        get {
            if (_matcherStickUsed == null) {
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.StickUsed);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherStickUsed = matcher;
            }

            return _matcherStickUsed;
        }
    }

    static Entitas.IMatcher _matcherTouchBegan;

    /// <summary>
    /// Each touch phase (began, ended, moved, stationary) has its own matcher, so a group for one
    /// phase ignores entities that carry only another phase.
    /// </summary>
    public static Entitas.IMatcher TouchBegan {
        get {
            if (_matcherTouchBegan == null) {
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.TouchBegan);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherTouchBegan = matcher;
            }

            return _matcherTouchBegan;
        }
    }

    static Entitas.IMatcher _matcherTouchEnded;

    public static Entitas.IMatcher TouchEnded {
        get {
            if (_matcherTouchEnded == null) {
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.TouchEnded);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherTouchEnded = matcher;
            }

            return _matcherTouchEnded;
        }
    }

    static Entitas.IMatcher _matcherTouchEndedListener;

    /// <summary>
    /// Listener matchers match on the slot alone, whichever object the listener component holds.
    /// </summary>
    public static Entitas.IMatcher TouchEndedListener {
        get {
            if (_matcherTouchEndedListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.TouchEndedListener);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherTouchEndedListener = matcher;
            }

            return _matcherTouchEndedListener;
        }
    }

    static Entitas.IMatcher _matcherTouchMoved;

    public static Entitas.IMatcher TouchMoved {
        get {
            if (_matcherTouchMoved == null) {
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.TouchMoved);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherTouchMoved = matcher;
            }

            return _matcherTouchMoved;
        }
    }

    static Entitas.IMatcher _matcherTouchMovedListener;

    public static Entitas.IMatcher TouchMovedListener {
        get {
            if (_matcherTouchMovedListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.TouchMovedListener);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherTouchMovedListener = matcher;
            }

            return _matcherTouchMovedListener;
        }
    }

    static Entitas.IMatcher _matcherTouchStationary;

    public static Entitas.IMatcher TouchStationary {
        get {
            if (_matcherTouchStationary == null) {
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.TouchStationary);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherTouchStationary = matcher;
            }

            return _matcherTouchStationary;
        }
    }

    static Entitas.IMatcher _matcherTouchStationaryListener;

    /// <summary>
    /// Last of the cached matchers. A new input component needs its own field and property in this
    /// same pattern.
    /// </summary>
    public static Entitas.IMatcher TouchStationaryListener {
        get {
            if (_matcherTouchStationaryListener == null) {
                var matcher = (Matcher)Matcher.AllOf((int)InputComponentIds.TouchStationaryListener);
                matcher.componentNames = InputComponentIds.componentNames;
                _matcherTouchStationaryListener = matcher;
            }

            return _matcherTouchStationaryListener;
        }
    }
}
