/*
 * Builds the package purchase request for "/shop/package/buy/". Build passes the package number
 * straight to MakePacket, which writes it under "shopReq" after the Generic_HTTP fields.
 * NetRecive.BuyPackage parses the reply into the package type, remaining gold and trophies, and
 * mission numbers.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
    //------------------------------------------------------------------------------------------
    //
    // 패키지 구매
    //------------------------------------------------------------------------------------------
    public class BuyPackage : NetQueryData
    {
        public BuyPackage ()
        {
            targetURL = "/shop/package/buy/";
            	
            recvDataInstance = new NetRecive.BuyPackage();
            methodType = NetDispatcher.eHTTPMethodType.POST;            
        }
        //------------------------------------------------------------------------------------------
        //
        //
        //------------------------------------------------------------------------------------------
        public void MakePacket(int _nPackageNo)
        {
            SendMessage.WriteObjectStart();
                SendMessage.WritePropertyName("shopReq");
                SendMessage.WriteObjectStart();
                    Generic_HTTP.PushToken (SendMessage);
                    Generic_HTTP.PushAccuntSeq (SendMessage);

                    SendMessage.WritePropertyName("packageNo");
                    // Written unchanged, unlike the driver and slot numbers in BuyEquipSlot, so
                    // the caller must already hold the number in the form the server uses.
                    SendMessage.Write(_nPackageNo);
                SendMessage.WriteObjectEnd();
            SendMessage.WriteObjectEnd();
        }

        public void Build(int _nPackageNo)
        {
            MakePacket(_nPackageNo);
        }

    }
}
