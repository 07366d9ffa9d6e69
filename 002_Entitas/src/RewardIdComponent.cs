/*
 * Reward identifier rolled when a pinata is used.
 */
using Entitas;

[Game]
public class RewardIdComponent : IComponent
{
    public string value;
}
