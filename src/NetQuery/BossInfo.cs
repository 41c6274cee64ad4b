/*
 * Builds the boss information request for "/user/boss/get/" as a POST, and its reply is read by
 * NetRecive.BossInfo. Build only calls MakePacket, which writes the Generic_HTTP fields inside an
 * object keyed "carReq".
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
    public class BossInfo : NetQueryData
    {
        public BossInfo ()
        {
            targetURL = "/user/boss/get/";
            	
            recvDataInstance = new NetRecive.BossInfo();
            methodType = NetDispatcher.eHTTPMethodType.POST;
        }
        //------------------------------------------------------------------------------------------
        //
        //
        //------------------------------------------------------------------------------------------
        public void MakePacket()
        {
            SendMessage.WriteObjectStart();
                // The wrapper key is "carReq" even on this boss endpoint, the same key the car
                // upgrade request writes.
                SendMessage.WritePropertyName("carReq");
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
    } // class BossInfo
} // namespace NetQuery
