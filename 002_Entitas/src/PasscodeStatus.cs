/// <summary>
/// Five passcode states; UNKNOWN, the first member, is the default value.
/// </summary>
public enum PasscodeStatus
{
    UNKNOWN,
    VALID,
    VALID_SHOW_SPECIAL,
    INVALID,
    NOTCONNECTED
}
