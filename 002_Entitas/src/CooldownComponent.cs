/*
 * Remaining cooldown in seconds, counted down and removed by CooldownSystem.
 */
using Entitas;

[Game]
public class CooldownComponent : IComponent
{
    public float value;
}
