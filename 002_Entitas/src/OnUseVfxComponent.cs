/*
 * Holds the effect prefab name that OnUseVfxSystem spawns at a used entity's position.
 */
using Entitas;

[Game]
public class OnUseVfxComponent : IComponent
{
    public string value;
}
