using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The message texts the server lists for gifts, invites and trophy requests; one is picked at
/// random each time a message is sent.
/// </summary>
public class ServerNotifyMsgDataBase
{
	private static ServerNotifyMsgDataBase ms_Instance = null;

	public static ServerNotifyMsgDataBase instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new ServerNotifyMsgDataBase();
			}

			return ms_Instance;
		}
	}

	/// <summary>
	/// Replaces every list. A message whose type name matches no eMsgType is skipped.
	/// </summary>
	public void UpdateServerData(NetRecive.MessageList packet)
	{
		m_MsgContainer.Clear();

		for (int i = 0; i < packet.messageCount; i++)
		{
			string typeName = packet.GetMsgType(i);
			for (int j = 0; j < (int)ServerNotifyMsgData.eMsgType.MaxCount; j++)
			{
				ServerNotifyMsgData.eMsgType msgType = (ServerNotifyMsgData.eMsgType)j;
				if (msgType.ToString() == typeName)
				{
					m_MsgContainer.Add(new ServerNotifyMsgData(msgType, packet.GetMsgCode(i)));
					break;
				}
			}
		}
	}

	/// <summary>
	/// A random message key of the type. With none listed, the type name itself is the key.
	/// </summary>
	public string GetRandomMessage(ServerNotifyMsgData.eMsgType msgType)
	{
		List<ServerNotifyMsgData> typeList = new List<ServerNotifyMsgData>();
		foreach (ServerNotifyMsgData data in m_MsgContainer)
		{
			if (data.msgType == msgType)
			{
				typeList.Add(data);
			}
		}

		if (typeList.Count == 0)
		{
			return msgType.ToString();
		}

		return typeList[CustomRandom.Range(0, typeList.Count)].msgCode;
	}

	protected List<ServerNotifyMsgData> m_MsgContainer = new List<ServerNotifyMsgData>();
}
