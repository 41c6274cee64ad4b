/*
 * Requests the purchases still pending for a store type. The body holds the Generic_HTTP fields
 * and the store type. The reply's "result" array is read through
 * NetRecive.Packet_BillingRavenRemainTransaction.
 */
namespace NetQuery
{
    public class Packet_BillingRavenRemainTransaction : NetQueryData
    {
        public Packet_BillingRavenRemainTransaction()
        {
            targetURL = "/shop/billing/raven/remain/transaction/";
            recvDataInstance = new NetRecive.Packet_BillingRavenRemainTransaction();
            methodType = NetDispatcher.eHTTPMethodType.POST;        
        }
        
        public void MakePacket(string storeType)
        {
            SendMessage.WriteObjectStart ();
		
            // The wrapper key here is the plural "purchasesReq", not the "purchaseReq" used by the
            // other billing requests.
            SendMessage.WritePropertyName ("purchasesReq");
            SendMessage.WriteObjectStart ();
			
            Generic_HTTP.PushToken (SendMessage);

            Generic_HTTP.PushAccuntSeq (SendMessage);

            SendMessage.WritePropertyName("storeType");
            SendMessage.Write(storeType);

            SendMessage.WriteObjectEnd ();
		
            SendMessage.WriteObjectEnd ();
        }
        
        public void Build(string storeType)
        {
            MakePacket(storeType);
        }
    }
}
