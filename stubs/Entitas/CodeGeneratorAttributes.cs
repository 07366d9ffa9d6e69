// Stand-in for the Entitas ECS runtime (code generator attributes: the context a component belongs to, single-entity components).
using System;

namespace Entitas.CodeGenerator;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class ContextAttribute : Attribute {

    public readonly string contextName;

    public ContextAttribute(string contextName) {
        this.contextName = contextName;
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class SingleEntityAttribute : Attribute {
}
