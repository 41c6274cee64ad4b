/*
 * Builds the request for the list of characters that can be bought. The body is a shopReq object
 * carrying only the token and account sequence, and the reply is read by the matching NetRecive
 * parser passed to BuildInfo.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
    public class CharacterRewardBuyInfo : NetQueryData
    {
        /*
         * CharacterRewardBuyInfo
         */
        public CharacterRewardBuyInfo()
        {
            base.BuildInfo("/shop/Character/Buy/CharacterRewardBuyInfo/", new NetRecive.CharacterRewardBuyInfo(), eHTTPMethodType.POST);
        }
		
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
