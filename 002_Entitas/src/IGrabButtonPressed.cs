/// <summary>
/// Declares one parameterless GrabButtonPressed method, returning nothing, for implementing
/// classes.
/// </summary>
public interface IGrabButtonPressed
{
    void GrabButtonPressed();
}
