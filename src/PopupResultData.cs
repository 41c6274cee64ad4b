/// <summary>
/// What a popup answers through its handle: message is the name given to the button pressed.
/// </summary>
public class PopupResultData : ResponseResultData
{
	public string message;
}
