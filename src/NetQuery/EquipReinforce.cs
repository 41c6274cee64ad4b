/*
 * Builds the reinforce request. It sends a base item key, a material item key and a step code
 * inside characterReq, after the token and account sequence.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
	public class EquipReinforce : NetQueryData
	{
		/*
		 * EquipReinforce : 장비 아이템 강화			
		 */
		public EquipReinforce()
		{
            base.BuildInfo("/user/character/equip/reinforce/", new NetRecive.EquipReinforce(), eHTTPMethodType.POST);
		}
		
        public void WriteBody(string baseItemNoKey, string meterialItemNoKey, int stepCd)
		{
			jsonWriter.WriteObjectStart();
			{
				jsonWriter.WritePropertyName("characterReq");
				jsonWriter.WriteObjectStart();
				{
					Generic_HTTP.PushToken(jsonWriter);
					Generic_HTTP.PushAccuntSeq(jsonWriter);
					
                    jsonWriter.WritePropertyName("baseItemNoKey");
                    jsonWriter.Write(baseItemNoKey);
			
                    jsonWriter.WritePropertyName("meterialItemNoKey");
                    jsonWriter.Write(meterialItemNoKey);

                    jsonWriter.WritePropertyName("stepCd");
                    // stepCd is zero-based on the client and sent plus one, so step 0 goes out as
                    // 1. Both item keys are sent as given.
                    jsonWriter.Write(stepCd + 1);
				}
				jsonWriter.WriteObjectEnd();
			}
			jsonWriter.WriteObjectEnd();

            // The log prints the shifted step, so it shows the same number the server receives,
            // followed by both keys.
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("send reinforce : " + baseItemNoKey + ", " + meterialItemNoKey + ", " + (stepCd + 1));
            }
		}

        public void Build(string baseItemNoKey, string meterialItemNoKey, int stepCd)
        {
            WriteBody(baseItemNoKey, meterialItemNoKey, stepCd);
        }
	}
}
