/*
 * Id of an owning entity; children are destroyed along with it.
 */
using Entitas;

[Game]
public class ParentEntityIdComponent :IComponent
{
    public string value;
}
