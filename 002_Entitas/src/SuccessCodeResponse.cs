/*
 * Success response shape carrying a name-to-integer map, empty by default.
 */
using System.Collections.Generic;

public class SuccessCodeResponse : BaseResponse
{
    public Dictionary<string, int> response = new Dictionary<string, int>();
}
