/*
 * Builds the request that trades one driver for another in the character reward shop. It writes
 * both driver numbers into shopReq after the token and account sequence.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
	public class CharacterRewardBuy : NetQueryData
	{
		/*
		 * CharacterRewardBuy
		 */
		public CharacterRewardBuy()
		{
			base.BuildInfo("/shop/Character/Buy/CharacterRewardBuy/", new NetRecive.CharacterRewardBuy(), eHTTPMethodType.POST);
		}
		
		public void WriteBody(int sellDriverNo, int buyDriverNo)
		{
			jsonWriter.WriteObjectStart();
			{
				jsonWriter.WritePropertyName("shopReq");
				jsonWriter.WriteObjectStart();
				{
					Generic_HTTP.PushToken(jsonWriter);
					Generic_HTTP.PushAccuntSeq(jsonWriter);
		

					jsonWriter.WritePropertyName("sellDriverNo");
					// Driver numbers are zero-based on the client and shifted by one on the wire,
					// so sellDriverNo 0 goes out as 1. The reply's characterNo is shifted back by
					// subtracting 1.
					jsonWriter.Write(sellDriverNo + 1);
			
					jsonWriter.WritePropertyName("buyDriverNo");
					jsonWriter.Write(buyDriverNo + 1);
				}
				jsonWriter.WriteObjectEnd();
			}
			jsonWriter.WriteObjectEnd();
		}

		public void Build(int sellDriverNo, int buyDriverNo)
		{
			WriteBody(sellDriverNo, buyDriverNo);
		}
	}
}
