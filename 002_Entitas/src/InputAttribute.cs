/*
 * Attribute that passes the context name "Input" to ContextAttribute.
 */
using Entitas;
using Entitas.CodeGenerator;

public class InputAttribute : ContextAttribute {
    public InputAttribute () : base("Input") {
    }
}
