namespace NetQuery
{
	/// <summary>
	/// Puts the random driver on, or takes it off.
	/// </summary>
	public class SelectRandomDriver : NetQueryData
	{
		public SelectRandomDriver()
		{
			SetupParam("/user/character/random/select/", new NetRecive.SelectRandomDriver(), NetDispatcher.eHTTPMethodType.POST);
		}

		/// <summary>
		/// The random driver index goes out one-based, as randomCharacterNo in the user info.
		/// </summary>
		public void Set(int randomIndex, bool isEquip)
		{
			json.WriteObjectStart();
			{
				json.WritePropertyName("characterReq");
				json.WriteObjectStart();
				{
					Generic_HTTP.PushToken(json);
					Generic_HTTP.PushAccuntSeq(json);
					json.WritePropertyName("randomCharacterNo");
					json.Write(randomIndex + 1);
					json.WritePropertyName("equip");
					json.Write(isEquip);
				}
				json.WriteObjectEnd();
			}
			json.WriteObjectEnd();
		}
	}
}
