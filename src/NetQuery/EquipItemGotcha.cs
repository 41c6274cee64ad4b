/*
 * Builds the equipment draw request, which sends the draw type inside characterReq after the token
 * and account sequence.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
	public class EquipItemGotcha : NetQueryData
	{
		/*
		 * EquipItemGotcha : 장비 아이템 뽑기			
		 */
		public EquipItemGotcha()
		{
			base.BuildInfo("/user/character/equip/gatya/", new NetRecive.EquipItemGotcha(), eHTTPMethodType.POST);
		}
		
		public void WriteBody(int Type)
		{
			jsonWriter.WriteObjectStart();
			{
				jsonWriter.WritePropertyName("characterReq");
				jsonWriter.WriteObjectStart();
				{
					Generic_HTTP.PushToken(jsonWriter);
					Generic_HTTP.PushAccuntSeq(jsonWriter);
					
					jsonWriter.WritePropertyName("type");
					// Type is shifted by one on the wire, so 0 is sent as 1.
					jsonWriter.Write(Type + 1);

				}
				jsonWriter.WriteObjectEnd();
			}
			jsonWriter.WriteObjectEnd();

            // The debug log runs after the body is closed and prints the shifted value, so it
            // matches what was sent.
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("Gotcha : type " + (Type + 1));
            }
		}

		public void Build(int Type)
		{
			WriteBody(Type);
		}
	}
}
