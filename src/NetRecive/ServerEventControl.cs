namespace NetRecive
{
	/// <summary>
	/// Event switches: a list of contents names with their on/off flag, and the top-level event
	/// values. serverControlList is null when the server sends no list.
	/// </summary>
	public class ServerEventControl : NetReciveData
	{
		public enum eType
		{
			serverControlList,
			contentsName,
			isEnable,
			carGachaTrophyCost,
			carGachaRetryTrophyCost,
			isTradeCarEvent,
			isPointGachaEvent,
			apmRate1000,

			Count,
		}

		public ServerEventControl()
		{
		}

		public JSONObject[] serverControlList
		{
			get { return jsonData.GetJSONArray(eType.serverControlList.ToString()); }
		}

		public string GetContentsName(int index)
		{
			return serverControlList[index].GetString(eType.contentsName.ToString());
		}

		public bool GetIsEnable(int index)
		{
			return serverControlList[index].GetBoolean(eType.isEnable.ToString());
		}

		public int carGachaTrophyCost
		{
			get { return jsonData.GetInt(eType.carGachaTrophyCost.ToString()); }
		}

		public int carGachaRetryTrophyCost
		{
			get { return jsonData.GetInt(eType.carGachaRetryTrophyCost.ToString()); }
		}

		public bool isTradeCarEvent
		{
			get { return jsonData.GetBoolean(eType.isTradeCarEvent.ToString()); }
		}

		public bool isPointGachaEvent
		{
			get { return jsonData.GetBoolean(eType.isPointGachaEvent.ToString()); }
		}

		/// <summary>
		/// Per-thousand rate handed to the performance monitor.
		/// </summary>
		public int apmRate1000
		{
			get { return jsonData.GetInt(eType.apmRate1000.ToString()); }
		}
	}
}
