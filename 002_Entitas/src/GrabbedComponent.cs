/*
 * Flag on items caught by the claw; drives rewards and notifications.
 */
using Entitas;

[Game]
public class GrabbedComponent :IComponent
{
    
}
