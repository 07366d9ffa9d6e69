using Entitas;

[Game]
public class IsResetingComponent :IComponent
{
    
}
