/*
 * Requests the list of cars from the resource service. The body carries only the Generic_HTTP
 * fields under "resourceReq". NetRecive.CarOpenSpec turns the reply's "cars" array into zero-based
 * car numbers.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
    public class CarOpenSpec : NetQueryData
    {
        public CarOpenSpec ()
        {
            targetURL = "/service/resource/carlist/";
            	
            recvDataInstance = new NetRecive.CarOpenSpec();
            methodType = NetDispatcher.eHTTPMethodType.POST;
        }
        //------------------------------------------------------------------------------------------
        //
        //
        //------------------------------------------------------------------------------------------
        public void MakePacket()
        {
            SendMessage.WriteObjectStart();
                // No selection fields are written, so the request depends only on the account
                // fields.
                SendMessage.WritePropertyName("resourceReq");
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
