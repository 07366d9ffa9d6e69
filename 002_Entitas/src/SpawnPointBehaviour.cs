/*
 * Registers this object's position once as a spawn-point entity in the game context.
 */
using Entitas;
using UnityEngine;

public class SpawnPointBehaviour : MonoBehaviour
{
    void Start()
    {
        Contexts.sharedInstance.game.CreateEntity()
            .IsSpawnPoint(true)
            .AddPosition(transform.position);
    }
}
