// Stand-in for the Entitas ECS runtime (IMatcher, Matcher: AllOf / AnyOf over component indices).
using System.Collections.Generic;
using System.Linq;

namespace Entitas;

public interface IMatcher {
    int[] indices { get; }
    bool Matches(Entity entity);
}

public class Matcher : IMatcher {

    public string[] componentNames { get; set; }
    public int[] indices { get { return _allOf.Concat(_anyOf).Distinct().ToArray(); } }

    int[] _allOf = new int[0];
    int[] _anyOf = new int[0];

    Matcher() {
    }

    public static IMatcher AllOf(params int[] indices) {
        return new Matcher { _allOf = distinct(indices) };
    }

    /// <summary>
    /// Merges every index of the given matchers. Entitas throws a MatcherException when a given
    /// matcher has other than one index.
    /// </summary>
    public static IMatcher AllOf(params IMatcher[] matchers) {
        return new Matcher { _allOf = merge(matchers), componentNames = namesOf(matchers) };
    }

    public static IMatcher AnyOf(params IMatcher[] matchers) {
        return new Matcher { _anyOf = merge(matchers), componentNames = namesOf(matchers) };
    }

    /// <summary>
    /// Only all-of and any-of are checked; Entitas matchers also support NoneOf.
    /// </summary>
    public bool Matches(Entity entity) {
        return entity.HasComponents(_allOf)
            && (_anyOf.Length == 0 || entity.HasAnyComponent(_anyOf));
    }

    public override bool Equals(object obj) {
        var other = obj as Matcher;
        return other != null && _allOf.SequenceEqual(other._allOf) && _anyOf.SequenceEqual(other._anyOf);
    }

    public override int GetHashCode() {
        int hash = 17;
        foreach (var set in new[] { _allOf, _anyOf }) {
            hash = hash * 31 + set.Length;
            foreach (var index in set) {
                hash = hash * 31 + index;
            }
        }
        return hash;
    }

    public override string ToString() {
        var parts = new List<string>();
        if (_allOf.Length > 0) {
            parts.Add("AllOf(" + nameList(_allOf) + ")");
        }
        if (_anyOf.Length > 0) {
            parts.Add("AnyOf(" + nameList(_anyOf) + ")");
        }
        return string.Join(".", parts);
    }

    string nameList(int[] set) {
        return string.Join(", ", set.Select(i => componentNames != null && i < componentNames.Length ? componentNames[i] : i.ToString()));
    }

    static int[] distinct(int[] indices) {
        return indices.Distinct().OrderBy(i => i).ToArray();
    }

    static int[] merge(IMatcher[] matchers) {
        return distinct(matchers.SelectMany(m => m.indices).ToArray());
    }

    static string[] namesOf(IMatcher[] matchers) {
        var matcher = matchers.OfType<Matcher>().FirstOrDefault(m => m.componentNames != null);
        return matcher != null ? matcher.componentNames : null;
    }
}
