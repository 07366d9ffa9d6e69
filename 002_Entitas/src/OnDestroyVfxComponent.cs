/*
 * Holds the effect prefab name that OnDestroyVfxSystem spawns where a destroyed entity stood.
 */
using Entitas;

[Game]
public class OnDestroyVfxComponent : IComponent
{
    public string value;
}
