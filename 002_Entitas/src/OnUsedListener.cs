/// <summary>
/// Implementers supply one parameterless OnUsed callback that returns nothing.
/// </summary>
public interface OnUsedListener
{
    void OnUsed();
}
