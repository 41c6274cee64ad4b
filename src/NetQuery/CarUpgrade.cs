/*
 * Builds the car upgrade request. The caller passes the car's sequence number as a long, and
 * MakePacket writes it unchanged under "carReq" after the Generic_HTTP fields. The reply is read
 * into NetRecive.CarUpgrade.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
    public class CarUpgrade : NetQueryData
    {
        public CarUpgrade()
        {
            targetURL = "/user/car/upgrade/";

            recvDataInstance = new NetRecive.CarUpgrade();
            methodType = NetDispatcher.eHTTPMethodType.POST;
        }

        //------------------------------------------------------------------------------------------
        //
        //
        //------------------------------------------------------------------------------------------
        public void MakePacket(long _carSeq)
        {
            SendMessage.WriteObjectStart();
                SendMessage.WritePropertyName("carReq");
                SendMessage.WriteObjectStart();
                    Generic_HTTP.PushToken(SendMessage);
                    Generic_HTTP.PushAccuntSeq(SendMessage);
                    SendMessage.WritePropertyName("carSeq");
                    // The sequence value is sent as given, unlike the car numbers in the reply
                    // types, which are shifted by one.
                    SendMessage.Write(_carSeq);
                SendMessage.WriteObjectEnd();
            SendMessage.WriteObjectEnd();
        }

        public void Build(long _carSeq)
        {
            MakePacket(_carSeq);
        }
    }
}
