/*
 * Attribute that passes the context name "Pools" to ContextAttribute.
 */
using Entitas;
using Entitas.CodeGenerator;

public class PoolsAttribute : ContextAttribute {
    public PoolsAttribute () : base("Pools") {
    }
}
