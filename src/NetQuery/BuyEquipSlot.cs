/*
 * Builds the request that buys an equipment slot for a driver. The caller passes zero-based driver
 * and slot indices. MakePacket converts both to one-based numbers and writes them beside the
 * Generic_HTTP fields under "characterReq", and the reply is read by NetRecive.BuyEquipSlot.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
    public class BuyEquipSlot : NetQueryData
    {
        public BuyEquipSlot()
        {
            targetURL = "/user/character/slot/buy/";

            recvDataInstance = new NetRecive.BuyEquipSlot();
            methodType = NetDispatcher.eHTTPMethodType.POST;
        }
        //------------------------------------------------------------------------------------------
        //
        //
        //------------------------------------------------------------------------------------------
        public void MakePacket(int _nDriverNo, int _nSlotNo)
        {
            SendMessage.WriteObjectStart();
                SendMessage.WritePropertyName("characterReq");
                SendMessage.WriteObjectStart();
                    Generic_HTTP.PushToken (SendMessage);
                    Generic_HTTP.PushAccuntSeq (SendMessage);
                    SendMessage.WritePropertyName("driverNo");
                    // Example: driver index 0 and slot index 2 are sent as driverNo 1 and slotNo
                    // 3.
                    SendMessage.Write(_nDriverNo + 1);
                    SendMessage.WritePropertyName("slotNo");
                    SendMessage.Write(_nSlotNo + 1);
                SendMessage.WriteObjectEnd();
            SendMessage.WriteObjectEnd();

            // Logs the already converted one-based numbers, only when the localization spec
            // enables debug logging.
            if(Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("buy slot : driverNo=" + (_nDriverNo + 1) + ", slotNo=" + (_nSlotNo + 1));
            }
        }

        public void Build(int _nDriverNo, int _nSlotNo)
        {
            MakePacket(_nDriverNo, _nSlotNo);
        }
    }
}
