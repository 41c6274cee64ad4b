/*
 * Builds the POST request for buying inventory space. It takes no arguments and sends only the
 * Generic_HTTP fields wrapped in "characterReq". Its reply gives the new space count and the
 * remaining trophies through NetRecive.BuyInventory.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
    public class BuyInventory : NetQueryData
    {
        public BuyInventory()
        {
            targetURL = "/user/character/inventory/buy/";

            recvDataInstance = new NetRecive.BuyInventory();
            methodType = NetDispatcher.eHTTPMethodType.POST;
        }
        //------------------------------------------------------------------------------------------
        //
        //
        //------------------------------------------------------------------------------------------
        public void MakePacket()
        {
            SendMessage.WriteObjectStart();
                // Same wrapper key as the equipment slot purchase, so the two requests differ only
                // by the slot fields.
                SendMessage.WritePropertyName("characterReq");
                SendMessage.WriteObjectStart();
                    Generic_HTTP.PushToken (SendMessage);
                    Generic_HTTP.PushAccuntSeq (SendMessage);
                SendMessage.WriteObjectEnd();
            SendMessage.WriteObjectEnd();
        }

        public void Build()
        {
            MakePacket();
        }
    }
}
