/*
 * Data-free flag component registered in the game context.
 */
using Entitas;

[Game]
public class InteractableListenerComponent : IComponent { }
