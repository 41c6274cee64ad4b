/*
 * Builds the random driver purchase request. Its only argument is the retry flag, written as a
 * JSON boolean under "shopReq" next to the Generic_HTTP fields. The reply gives the drawn
 * character number, the remaining gold and the gold cost of buying again.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
    public class BuyRandomDriver : NetQueryData
    {
        public BuyRandomDriver()
        {
            targetURL = "/shop/character/random/buy/";

            recvDataInstance = new NetRecive.BuyRandomDriver();
            methodType = NetDispatcher.eHTTPMethodType.POST;
        }
        //------------------------------------------------------------------------------------------
        //
        //
        //------------------------------------------------------------------------------------------
        public void MakePacket(bool _bRetry)
        {
            SendMessage.WriteObjectStart();
                SendMessage.WritePropertyName("shopReq");
                SendMessage.WriteObjectStart();
                    Generic_HTTP.PushToken (SendMessage);
                    Generic_HTTP.PushAccuntSeq (SendMessage);

                    SendMessage.WritePropertyName("retry");
                    // Passed through as given; this class does not decide when a purchase counts
                    // as a retry.
                    SendMessage.Write(_bRetry);
                SendMessage.WriteObjectEnd();
            SendMessage.WriteObjectEnd();
        }

        public void Build(bool _bRetry)
        {
            MakePacket(_bRetry);
        }
    }
}
