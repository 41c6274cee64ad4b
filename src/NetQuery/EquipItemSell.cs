/*
 * Builds the request that sells one equipment item, identified by its equipItemNoKey string,
 * written into characterReq after the token and account sequence.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
	public class EquipItemSell : NetQueryData
	{
        /*
		 * EquipItemSell : 장비 아이템 판매			
		 */
		public EquipItemSell()
		{
			base.BuildInfo("/user/character/equip/sell/", new NetRecive.EquipItemSell(), eHTTPMethodType.POST);
		}
		
		public void WriteBody(string equipItemNoKey)
		{
			jsonWriter.WriteObjectStart();
			{
				jsonWriter.WritePropertyName("characterReq");
				jsonWriter.WriteObjectStart();
				{
					Generic_HTTP.PushToken(jsonWriter);
					Generic_HTTP.PushAccuntSeq(jsonWriter);

					jsonWriter.WritePropertyName("equipItemNoKey");
					// The key is written exactly as given, with no shift or check. When debug
					// logging is on, it is also logged once the body is complete.
					jsonWriter.Write(equipItemNoKey);	
                    
				}
				jsonWriter.WriteObjectEnd();
			}
			jsonWriter.WriteObjectEnd();

            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("Item Sell : " + equipItemNoKey);
            }
		}

		public void Build(string equipItemNoKey)
		{
			WriteBody(equipItemNoKey);
		}
	}
}
