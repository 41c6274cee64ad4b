namespace NetQuery
{
	/// <summary>
	/// Fetches the message codes the server offers for each kind of social message.
	/// </summary>
	public class MessageList : NetQueryData
	{
		public MessageList()
		{
			SetupParam("/service/message/list/", new NetRecive.MessageList(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build()
		{
			json.WriteObjectStart();
			{
				json.WritePropertyName("messageReq");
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
