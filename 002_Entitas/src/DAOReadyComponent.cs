/*
 * Input singleton flag; its addition loads the saved machine items.
 */
using Entitas;
using Entitas.CodeGenerator;

[Input]
[SingleEntity]
public class DAOReadyComponent :IComponent
{
    
}
