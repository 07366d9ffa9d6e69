 /*
  * Flag for the falling phase; adding it notifies falling listeners.
  */
 using Entitas;

[Game]
public class FallingPhaseComponent :IComponent
{
    
}
