/*
 * Flag marking game entities that are machine items: eggs, coins, gems and pinatas.
 */
using Entitas;

[Game]
public class ItemComponent : IComponent { }
