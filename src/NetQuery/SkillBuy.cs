namespace NetQuery
{
	/// <summary>
	/// Buys a skill for a car.
	/// </summary>
	public class SkillBuy : NetQueryData
	{
		public SkillBuy()
		{
			SetupParam("/skill/buy/", new NetRecive.SkillBuy(), NetDispatcher.eHTTPMethodType.POST);
		}

		/// <summary>
		/// The skill number goes out as the skill list gives it; the car index one-based.
		/// </summary>
		public void SetParam(int skillNo, int carIndex)
		{
			json.WriteObjectStart();
			{
				json.WritePropertyName("skillReq");
				json.WriteObjectStart();
				{
					Generic_HTTP.PushToken(json);
					Generic_HTTP.PushAccuntSeq(json);
					json.WritePropertyName("skillNo");
					json.Write(skillNo);
					json.WritePropertyName("carNo");
					json.Write(carIndex + 1);
				}
				json.WriteObjectEnd();
			}
			json.WriteObjectEnd();
		}
	}
}
