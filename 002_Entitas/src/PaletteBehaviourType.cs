/// <summary>
/// Two-value enum; its default value is ONE_RANDOM_COLOR_TO_ALL, the first member.
/// </summary>
public enum PaletteBehaviourType
{
    ONE_RANDOM_COLOR_TO_ALL,
    ONE_RANDOM_COLOR_TO_EACH
}
