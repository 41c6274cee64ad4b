/*
 * Builds the award record info request: the constructor pairs the endpoint path with a fresh reply
 * parser and POST, and Build then writes a body that holds one eventReq object.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
    public class ChaChaAwardResult : NetQueryData
    {
        /*
         * AwardRecordInfo
         */
        public ChaChaAwardResult()
        {
            base.BuildInfo("/event/Award/AwardRecordInfo/", new NetRecive.ChaChaAwardResult(), eHTTPMethodType.POST);
        }

        public void WriteBody()
        {
            jsonWriter.WriteObjectStart();
            {
                jsonWriter.WritePropertyName("eventReq");
                jsonWriter.WriteObjectStart();
                {
                    // Only the account sequence goes into eventReq here. No token is pushed.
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
