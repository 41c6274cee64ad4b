/*
 * Builds the equip request for one item in one slot of one driver. Unlike most sibling requests,
 * this class has no WriteBody step: Build writes the characterReq body directly.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
    public class EquipItem : NetQueryData
    {
        /*
		 * EquipItem : 장비 아이템 장착			
		 */
        public EquipItem()
        {
            base.BuildInfo("/user/character/equip/", new NetRecive.EquipItem(), eHTTPMethodType.POST);
        }

        public void Build(int driverNo, int slotNo, string equipItemNoKey, int equipItemNo)
        {
            jsonWriter.WriteObjectStart();
            {
                jsonWriter.WritePropertyName("characterReq");
                jsonWriter.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(jsonWriter);
                    Generic_HTTP.PushAccuntSeq(jsonWriter);
					
                    jsonWriter.WritePropertyName("driverNo");
                    // driverNo and slotNo are zero-based on the client and sent plus one, so
                    // driver 0, slot 2 goes out as driverNo 1, slotNo 3. The item key string and
                    // equipItemNo are sent unchanged.
                    jsonWriter.Write(driverNo + 1);
					
                    jsonWriter.WritePropertyName("slotNo");
                    jsonWriter.Write(slotNo + 1);
					
                    jsonWriter.WritePropertyName("equipItemNoKey");
                    jsonWriter.Write(equipItemNoKey);

                    jsonWriter.WritePropertyName("equipItemNo");
                    jsonWriter.Write(equipItemNo);
					
                }
                jsonWriter.WriteObjectEnd();
            }
            jsonWriter.WriteObjectEnd();
        }
    }
}
