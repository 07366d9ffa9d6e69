/*
 * Flag whose addition grants rewards, then switches the entity to moving.
 */
using Entitas;

[Game]
public class RewardPhaseComponent :IComponent
{
    
}
