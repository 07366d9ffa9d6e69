/*
 * Flag letting a touched, interactable entity be marked for use.
 */
using Entitas;

[Game]
public class UseOnTouchBeganComponent :IComponent
{
    
}
