/*
 * Builds the billing register request in one of two forms. Build writes the market item ID and
 * store type under "purchaseReq". BuildForSendPresent also writes a recipient account sequence
 * between them, so one class covers a purchase for the current account and one sent as a present.
 * Either way NetRecive.Packet_BillingRavenRegist parses the reply, which exposes a nonce of the
 * same long type that the confirm and cancel requests send.
 */
using UnityEngine;

namespace NetQuery
{
    public class Packet_BillingRavenRegist : NetQueryData
    {
        public Packet_BillingRavenRegist()
        {
            targetURL = "/shop/billing/raven/register/";
            recvDataInstance = new NetRecive.Packet_BillingRavenRegist();
            methodType = NetDispatcher.eHTTPMethodType.POST;        
        }
        
        public void MakePacket(string marketItemID, string storeType)
        {
            SendMessage.WriteObjectStart ();
            SendMessage.WritePropertyName ("purchaseReq");
            SendMessage.WriteObjectStart ();
            Generic_HTTP.PushToken (SendMessage);
            Generic_HTTP.PushAccuntSeq (SendMessage);		
            // The JSON key is spelled "marketItemId" with a lower-case d, even though the
            // parameter is spelled marketItemID.
            SendMessage.WritePropertyName ("marketItemId");
            SendMessage.Write (marketItemID);
            SendMessage.WritePropertyName("storeType");
            SendMessage.Write(storeType);
            SendMessage.WriteObjectEnd ();		
            SendMessage.WriteObjectEnd ();

            // Logged only when the localization spec's debug flag is set; the message repeats the
            // values just written.
            if(Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("send Packet_BillingRavenRegist() marketItemId=" + marketItemID + ", storeType=" + storeType);
            }
        }
        
        public void MakePacketForPresent(string marketItemID, long targetAccountSeq, string storeType)
        {
            SendMessage.WriteObjectStart();
            SendMessage.WritePropertyName("purchaseReq");

            SendMessage.WriteObjectStart();

            Generic_HTTP.PushToken(SendMessage);
            Generic_HTTP.PushAccuntSeq(SendMessage);
            SendMessage.WritePropertyName("marketItemId");
            SendMessage.Write(marketItemID);
            // The recipient is written as a long between the item ID and the store type. The
            // sending account is still written first through PushAccuntSeq.
            SendMessage.WritePropertyName("targetAccountSeq");
            SendMessage.Write(targetAccountSeq);
            SendMessage.WritePropertyName("storeType");
            SendMessage.Write(storeType);
            SendMessage.WriteObjectEnd();

            SendMessage.WriteObjectEnd();

            if(Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("send BuildForSendPresent() marketItemId=" + marketItemID + ", targetAccountSeq=" + targetAccountSeq + ", storeType=" + storeType);
            }
        }
        
        public void Build(string marketItemID , string storeType)
        {
            MakePacket(marketItemID , storeType);
        }

        public void BuildForSendPresent(string marketItemID, long targetAccountSeq , string storeType)
        {
            MakePacketForPresent(marketItemID, targetAccountSeq , storeType);
        }
    }
}
