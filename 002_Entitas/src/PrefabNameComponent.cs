/*
 * Name of the prefab asset given to player and item entities.
 */
using Entitas;

[Game]
public class PrefabNameComponent : IComponent
{
    public string value;
}
