/// <summary>
/// Base of the data that a ResponseResult carries beside success or failure.
/// </summary>
public class ResponseResultData
{
}
