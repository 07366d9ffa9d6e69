/*
 * Flag marking a game item as a pinata.
 */
using Entitas;

[Game]
public class PinataComponent : IComponent { }
