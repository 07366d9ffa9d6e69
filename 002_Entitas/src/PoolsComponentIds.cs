/*
 * Gives the Pools context its two components, Destroy at 0 and EntityId at 1, with names and types
 * in that order.
 */
using Entitas;

public static class PoolsComponentIds {
    public const int Destroy = 0;
    public const int EntityId = 1;

    public const int TotalComponents = 2;

    public static readonly string[] componentNames = {
        "Destroy",
        "EntityId"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(DestroyComponent),
        typeof(EntityIdComponent)
    };
}
