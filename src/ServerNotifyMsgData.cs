/// <summary>
/// One social message text the server offers: its kind and the localization key of its text.
/// </summary>
public class ServerNotifyMsgData
{
	public enum eMsgType
	{
		GiftTire = 0,
		GiftTireToDormancyUser,
		InviteFriend,
		PleaseTrophy,

		MaxCount,
	}

	public ServerNotifyMsgData(eMsgType msgType, string msgCode)
	{
		m_MsgType = msgType;
		m_MsgCode = msgCode;
	}

	public eMsgType msgType
	{
		get { return m_MsgType; }
	}

	public string msgCode
	{
		get { return m_MsgCode; }
	}

	protected eMsgType m_MsgType = eMsgType.MaxCount;
	protected string m_MsgCode = string.Empty;
}
