/*
 * Builds the shop item purchase request for the "season2" endpoint. MakePacket writes the item
 * code and a retry flag after the Generic_HTTP fields inside "shopReq". NetRecive.BuyShopItem
 * reads the reply into the toolbox item number and gold amounts.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
    public class BuyShopItem : NetQueryData
    {
        public BuyShopItem()
        {
            targetURL = "/shop/item/buy/season2/";

            recvDataInstance = new NetRecive.BuyShopItem();
            methodType = NetDispatcher.eHTTPMethodType.POST;
        }
        //------------------------------------------------------------------------------------------
        //
        //
        //------------------------------------------------------------------------------------------
        public void MakePacket(int _nItemCode, bool _bRetry)
        {
            SendMessage.WriteObjectStart();
                SendMessage.WritePropertyName("shopReq");
                SendMessage.WriteObjectStart();
                    Generic_HTTP.PushToken(SendMessage);
                    Generic_HTTP.PushAccuntSeq(SendMessage);

                    SendMessage.WritePropertyName("itemCode");
                    // The item code is sent without any offset, and the item code comes before the
                    // retry flag, matching the parameter order of Build.
                    SendMessage.Write(_nItemCode);
                    SendMessage.WritePropertyName("retry");
                    SendMessage.Write(_bRetry);
                SendMessage.WriteObjectEnd();
            SendMessage.WriteObjectEnd();
        }

        public void Build(int _nItemCode, bool _bRetry)
        {
            MakePacket(_nItemCode, _bRetry);
        }
    }
}
