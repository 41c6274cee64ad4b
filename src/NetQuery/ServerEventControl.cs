namespace NetQuery
{
	/// <summary>
	/// Fetches the event switches and prices the server sets: which contents are on, the car
	/// gacha costs, the trade car and point gacha events.
	/// </summary>
	public class ServerEventControl : NetQueryData
	{
		public ServerEventControl()
		{
			SetupParam("/service/event/control/", new NetRecive.ServerEventControl(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build()
		{
			json.WriteObjectStart();
			{
				json.WritePropertyName("eventReq");
				json.WriteObjectStart();
				{
					Generic_HTTP.PushToken(json);
					Generic_HTTP.PushAccuntSeq(json);
				}
				json.WriteObjectEnd();
			}
			json.WriteObjectEnd();
		}
	}
}
