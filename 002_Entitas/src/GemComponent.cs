/*
 * Flag marking a game item as a gem.
 */
using Entitas;

[Game]
public class GemComponent : IComponent { }
