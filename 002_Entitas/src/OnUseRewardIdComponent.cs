/*
 * Reward identifier rolled by OnUseRewardSystem when the entity is used.
 */
using Entitas;

[Game]
public class OnUseRewardIdComponent : IComponent
{
    public string value;
}
