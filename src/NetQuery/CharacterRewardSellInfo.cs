/*
 * Builds the request for the caller's sellable characters. It shares the /shop/Character/Buy/ path
 * prefix with the buy requests and sends a shopReq that holds only the token and account sequence.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
    public class CharacterRewardSellInfo : NetQueryData
    {
        /*
         * CharacterRewardSellInfo
         */
        public CharacterRewardSellInfo()
        {
            base.BuildInfo("/shop/Character/Buy/CharacterRewardSellInfo/", new NetRecive.CharacterRewardSellInfo(), eHTTPMethodType.POST);
        }
		
        /// <summary>
        /// The helpers are handed the writer while the inner object is open, so whatever they write
        /// lands inside shopReq rather than at the top level.
        /// </summary>
        public void WriteBody()
        {
            jsonWriter.WriteObjectStart();
            {
                jsonWriter.WritePropertyName("shopReq");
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
