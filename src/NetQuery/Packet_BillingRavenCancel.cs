/*
 * Builds the billing cancel request for a purchase. MakePacket writes the nonce and the store type
 * after the Generic_HTTP fields inside "purchaseReq". The body has the same shape as the confirm
 * request; only the target path and reply type differ.
 */
namespace NetQuery
{
    public class Packet_BillingRavenCancel : NetQueryData
    {
        public Packet_BillingRavenCancel()
        {
            targetURL = "/shop/billing/raven/cancel/";
            recvDataInstance = new NetRecive.Packet_BillingRavenCancel();
            methodType = NetDispatcher.eHTTPMethodType.POST;        
        }
        
        public void MakePacket(long nonce , string storeType)
        {
            SendMessage.WriteObjectStart ();
		
            SendMessage.WritePropertyName ("purchaseReq");
            SendMessage.WriteObjectStart ();
			
            Generic_HTTP.PushToken (SendMessage);

            Generic_HTTP.PushAccuntSeq (SendMessage);
		
            SendMessage.WritePropertyName ("nonce");
            // Written as a long, the same type as the nonce exposed by the register reply.
            SendMessage.Write (nonce);

            SendMessage.WritePropertyName("storeType");
            SendMessage.Write(storeType);

            SendMessage.WriteObjectEnd ();
		
            SendMessage.WriteObjectEnd ();
        }

        public void Build(long nonce, string storeType)
        {
            MakePacket(nonce, storeType);
        }
    }
}
