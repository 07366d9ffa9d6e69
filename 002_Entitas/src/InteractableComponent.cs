/*
 * Flag that, together with Use, triggers the reward and pinata systems.
 */
using Entitas;

[Game]
public class InteractableComponent : IComponent { }
