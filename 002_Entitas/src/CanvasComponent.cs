/*
 * Holds the single game canvas, plus a flag for canvas-drawn entities.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Game]
[SingleEntity]
public class CanvasComponent :IComponent
{
    public Canvas value;
}

[Game]
public class CanvasElementComponent :IComponent
{
    
}
