/*
 * Request to replace the player, holding the prefab asset name.
 */
using Entitas;

[Game]
public class CreatePlayerComponent : IComponent
{
    public string value;
}
