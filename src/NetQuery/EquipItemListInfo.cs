/*
 * Builds the request for the current character's equipment list. characterReq holds only the token
 * and account sequence, and the reply's equips array is read through NetRecive.EquipItemListInfo.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
	public class EquipItemListInfo : NetQueryData
	{
		/*
		 * EquipItemListInfo : 현재 캐릭터의 장비 리스트 확인			
		 */
		public EquipItemListInfo()
		{
			base.BuildInfo("/user/character/equip/info/", new NetRecive.EquipItemListInfo(), eHTTPMethodType.POST);
		}
		
		public void WriteBody()
		{
			jsonWriter.WriteObjectStart();
			{
				jsonWriter.WritePropertyName("characterReq");
				jsonWriter.WriteObjectStart();
				{
                    Generic_HTTP.PushToken(jsonWriter);
                    Generic_HTTP.PushAccuntSeq(jsonWriter);
				}
				jsonWriter.WriteObjectEnd();
			}
			jsonWriter.WriteObjectEnd();
		}

		public void Build()
		{
			WriteBody();
		}
	}
}
