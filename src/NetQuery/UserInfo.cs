namespace NetQuery
{
	/// <summary>
	/// Fetches the player's profile: tires, money, the selected car and driver, records.
	/// </summary>
	public class UserInfo : NetQueryData
	{
		public UserInfo()
		{
			SetupParam("/user/info/get/", new NetRecive.UserInfo(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build()
		{
			json.WriteObjectStart();
			{
				json.WritePropertyName("userInfoReq");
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
