/*
 * Builds the letter status request. The path is spelled complate, as is the reply key
 * complateValue, and both must stay as written. eventReq carries only the token and account
 * sequence.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
	public class GetLetterComplete : NetQueryData
	{
        /*
         * GetLetterComplete : 편지 상태
         */
        public GetLetterComplete()
        {
            base.BuildInfo("/event/letter/complate/", new NetRecive.GetLetterComplete(), eHTTPMethodType.POST);
        }

		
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
