/*
 * Builds the request for the letter list, posting eventReq with the token and account sequence.
 * The reply returns an indexValues integer array.
 */
using UnityEngine;
using static NetDispatcher;


namespace NetQuery
{
    public class GetLetter : NetQueryData
    {
        /*
         * GetLetter : 편지 리스트 확인
         */
        public GetLetter()
        {
            base.BuildInfo("/event/letter/get/", new NetRecive.GetLetter(), eHTTPMethodType.POST);
        }
		
        /// <summary>
        /// No parameter reaches the body, so each call sends only the two helper fields.
        /// </summary>
        public void WriteBody()
        {
            jsonWriter.WriteObjectStart();
            {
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
