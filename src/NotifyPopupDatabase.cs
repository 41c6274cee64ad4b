/// <summary>
/// The places of the lobby that run automatic popups, and the stage that serves each.
/// </summary>
public class NotifyPopupDatabase
{
	public enum eStageType
	{
		Lobby = 0,
		MyCarHouse,
		Driver,
		Shop,
		InviteFriend,

		MaxCount,
	}

	public static NotifyPopupStage MakeStage(eStageType stageType)
	{
		switch (stageType)
		{
		case eStageType.Lobby:
			return NotifyPopupStageLobby.MakeInstance();
		case eStageType.MyCarHouse:
			return NotifyPopupStageMyCarHouse.MakeInstance();
		case eStageType.Driver:
			return NotifyPopupStageDriverPage.MakeInstance();
		case eStageType.Shop:
			return NotifyPopupStageShop.MakeInstance();
		case eStageType.InviteFriend:
			return NotifyPopupStageInviteFriend.MakeInstance();
		}
		return null;
	}
}
