/*
 * Builds the request for the attendance reward list endpoint. The constructor fixes the path, the
 * POST method and a fresh NetRecive.AttendListInfo that the reply is read into. Build fills
 * SendMessage with a body that holds only what the two Generic_HTTP pushes write.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
    public class AttendListInfo : NetQueryData
    {
        public AttendListInfo ()
        {
            targetURL = "/event/Attend/AwardListInfo/";
            	
            recvDataInstance = new NetRecive.AttendListInfo();
            methodType = NetDispatcher.eHTTPMethodType.POST;
        }
        //------------------------------------------------------------------------------------------
        //
        //
        //------------------------------------------------------------------------------------------
        public void MakePacket()
        {
            // The body takes the shape {"attendReq":{...}}. Each WriteObjectStart is closed by a
            // WriteObjectEnd in reverse order; dropping one leaves the body unbalanced.
            SendMessage.WriteObjectStart();
                SendMessage.WritePropertyName("attendReq");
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
