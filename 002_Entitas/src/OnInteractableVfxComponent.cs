/*
 * Holds the prefab name that OnInteractableVfxSystem spawns to follow an interactable entity.
 */
using Entitas;

[Game]
public class OnInteractableVfxComponent : IComponent
{
    public string value;
}
