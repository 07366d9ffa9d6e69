/// <summary>
/// Holds the build version text in a static field readable anywhere.
/// </summary>
public static class Bow3Version {
    public static string version = "0.2.2(5)";
}
