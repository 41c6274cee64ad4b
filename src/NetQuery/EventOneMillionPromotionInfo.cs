/*
 * Builds the promotion event info request, posting an eventReq object with the token and account
 * sequence. The reply exposes a single rewardType integer.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
    public class EventOneMillionPromotionInfo : NetQueryData
    {
        /*
         * EventOneMillionPromotionInfo
         */
        public EventOneMillionPromotionInfo()
        {
            base.BuildInfo("/event/OneMillionPromotionInfo/", new NetRecive.EventOneMillionPromotionInfo(), eHTTPMethodType.POST);
        }

        public void WriteBody()
        {
            jsonWriter.WriteObjectStart();
            {
                // The helper fields sit under eventReq, the same wrapper name the letter and award
                // requests use.
                jsonWriter.WritePropertyName("eventReq");
                jsonWriter.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(jsonWriter);
                    Generic_HTTP.PushAccuntSeq(jsonWriter);
                }
                jsonWriter.WriteObjectEnd();
            }
            jsonWriter.WriteObjectEnd();
        }

        public void Build()
        {
            WriteBody();
        }
    }
}
