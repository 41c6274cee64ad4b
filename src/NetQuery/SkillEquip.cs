namespace NetQuery
{
	/// <summary>
	/// Fits a skill to a car or takes it off.
	/// </summary>
	public class SkillEquip : NetQueryData
	{
		public SkillEquip()
		{
			SetupParam("/skill/equip/", new NetRecive.SkillEquip(), NetDispatcher.eHTTPMethodType.POST);
		}

		/// <summary>
		/// equipFlag is "Y" to fit and "N" to take off, as the skill list reports it.
		/// </summary>
		public void SetParam(int skillNo, int carIndex, bool isEquip)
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
					json.WritePropertyName("equipFlag");
					json.Write(isEquip ? "Y" : "N");
				}
				json.WriteObjectEnd();
			}
			json.WriteObjectEnd();
		}
	}
}
