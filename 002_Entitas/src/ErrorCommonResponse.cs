/// <summary>
/// Response shape whose payload is a single string, added to the common response fields.
/// </summary>
public class ErrorCommonResponse : BaseResponse
{
    public string response;
}
