/*
 * Builds the billing confirm request. The body has the same "purchaseReq" shape as the cancel
 * request, with the nonce and store type after the Generic_HTTP fields; only the path and the
 * reply type differ.
 */
namespace NetQuery
{
    public class Packet_BillingRavenConfirm : NetQueryData
    {
        public Packet_BillingRavenConfirm()
        {
            targetURL = "/shop/billing/raven/confirm/";
            recvDataInstance = new NetRecive.Packet_BillingRavenConfirm();
            methodType = NetDispatcher.eHTTPMethodType.POST;        
        }
        
        public void MakePacket(long nonce, string storeType)
        {
            SendMessage.WriteObjectStart ();
		
            SendMessage.WritePropertyName ("purchaseReq");
            SendMessage.WriteObjectStart ();
			
            Generic_HTTP.PushToken (SendMessage);

            Generic_HTTP.PushAccuntSeq (SendMessage);
		
            SendMessage.WritePropertyName ("nonce");
            SendMessage.Write (nonce);

            SendMessage.WritePropertyName("storeType");
            // The store type string is sent as given, with no check in this class.
            SendMessage.Write(storeType);

            SendMessage.WriteObjectEnd ();
		
            SendMessage.WriteObjectEnd ();
        }

        public void Build(long nonce, string storeType)
        {
            MakePacket(nonce , storeType);
        }
    }
}
