namespace NetQuery
{
	/// <summary>
	/// Fetches the equipment slots of one driver and what is fitted in them.
	/// </summary>
	public class SlotInfo : NetQueryData
	{
		public SlotInfo()
		{
			SetupParam("/user/character/slot/info/", new NetRecive.SlotInfo(), NetDispatcher.eHTTPMethodType.POST);
		}

		/// <summary>
		/// The driver index goes out one-based, as in BuyEquipSlot.
		/// </summary>
		public void Build(int driverIndex)
		{
			json.WriteObjectStart();
			{
				json.WritePropertyName("characterReq");
				json.WriteObjectStart();
				{
					Generic_HTTP.PushToken(json);
					Generic_HTTP.PushAccuntSeq(json);
					json.WritePropertyName("driverNo");
					json.Write(driverIndex + 1);
				}
				json.WriteObjectEnd();
			}
			json.WriteObjectEnd();
		}
	}
}
