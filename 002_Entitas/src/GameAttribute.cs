/*
 * Attribute that passes the context name "Game" to ContextAttribute.
 */
using Entitas;
using Entitas.CodeGenerator;

public class GameAttribute : ContextAttribute {
    public GameAttribute () : base("Game") {
    }
}
