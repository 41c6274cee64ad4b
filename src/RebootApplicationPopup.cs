/// <summary>
/// Tells the player that the server could not be reached and restarts the game from the title when
/// the popup is closed.
/// </summary>
public class RebootApplicationPopup
{
	public static void Create()
	{
		PopUp.CreateByHandle(PopUp.eStyle.Done, RebootPopupHandle, "OK", null, "SERVER_FAILED_REBOOT_GAME");
	}

	static void RebootPopupHandle(ResponseResult result)
	{
		OSPlatform.instance.RebootApplication();
	}
}
