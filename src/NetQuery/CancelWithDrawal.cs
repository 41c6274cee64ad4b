/*
 * Builds the request that cancels an account withdrawal. The body is only the Generic_HTTP fields
 * wrapped in "withdrawalReq". The paired NetRecive.CancelWithDrawal defines no readable fields of
 * its own, and its only enum member is MaxCount.
 */
using UnityEngine;
using NetRecive;
using CustomerSupport;

namespace NetQuery
{
    public class CancelWithDrawal : NetQueryData
    {
        public CancelWithDrawal()
        {
            targetURL = "/user/auth/cancelwithdrawal/";

            recvDataInstance = new NetRecive.CancelWithDrawal();
            methodType = NetDispatcher.eHTTPMethodType.POST;
        }
        //------------------------------------------------------------------------------------------
        //
        //
        //------------------------------------------------------------------------------------------
        public void MakePacket()
        {
            SendMessage.WriteObjectStart();
                SendMessage.WritePropertyName("withdrawalReq");
                SendMessage.WriteObjectStart();
                    Generic_HTTP.PushToken(SendMessage);
                    Generic_HTTP.PushAccuntSeq(SendMessage);
                SendMessage.WriteObjectEnd();
            SendMessage.WriteObjectEnd();
        }

        public void Build()
        {
            MakePacket();
        }
    }
}
