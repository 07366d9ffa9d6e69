/*
 * Supplies cached matchers for the Pools context. Each property builds an AllOf matcher for one
 * Pools component index on first read, attaches the Pools component names to it, and returns that
 * same instance on later reads.
 */
using Entitas;

public class PoolsMatcher {

    static Entitas.IMatcher _matcherDestroy;

    public static Entitas.IMatcher Destroy {
        get {
            // The matcher is built only while the cache is null; later reads skip the cast and
            // name assignment.
            if (_matcherDestroy == null) {
                var matcher = (Matcher)Matcher.AllOf((int)PoolsComponentIds.Destroy);
                matcher.componentNames = PoolsComponentIds.componentNames;
                _matcherDestroy = matcher;
            }

            return _matcherDestroy;
        }
    }

    static Entitas.IMatcher _matcherEntityId;

    public static Entitas.IMatcher EntityId {
        get {
            if (_matcherEntityId == null) {
                var matcher = (Matcher)Matcher.AllOf((int)PoolsComponentIds.EntityId);
                matcher.componentNames = PoolsComponentIds.componentNames;
                _matcherEntityId = matcher;
            }

            return _matcherEntityId;
        }
    }
}
