/*
 * Flag marking a game item as an egg.
 */
using Entitas;

[Game]
public class EggComponent : IComponent { }
