/*
 * Flag marking a game entity as a coin item.
 */
using Entitas;

[Game]
public class CoinComponent : IComponent { }
