namespace NetRecive
{
	/// <summary>
	/// Message codes by kind: each entry gives a message type name and the text key to show.
	/// </summary>
	public class MessageList : NetReciveData
	{
		public enum eType
		{
			messages,
			msgType,
			msgCode,

			Count,
		}

		public MessageList()
		{
		}

		public JSONObject[] messages
		{
			get { return jsonData.GetJSONArray(eType.messages.ToString()); }
		}

		public int messageCount
		{
			get { return (messages == null) ? 0 : messages.Length; }
		}

		public string GetMsgType(int index)
		{
			return messages[index].GetString(eType.msgType.ToString());
		}

		public string GetMsgCode(int index)
		{
			return messages[index].GetString(eType.msgCode.ToString());
		}
	}
}
