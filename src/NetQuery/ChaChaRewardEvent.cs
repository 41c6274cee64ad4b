/*
 * Builds the request for the caller's own award record. The constructor fixes the path, reply
 * parser and POST, and Build(recordNo) writes eventReq with the token, the account sequence and
 * the record number.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
    public class ChaChaRewardEvent : NetQueryData
    {
        /*
         * AwardRecordMyInfo
         */
        public ChaChaRewardEvent()
        {
            base.BuildInfo("/event/Award/AwardRecordMyInfo/", new NetRecive.ChaChaRewardEvent(), eHTTPMethodType.POST);
        }

        public void WriteBody(int recordNo)
        {
            jsonWriter.WriteObjectStart();
            {
                jsonWriter.WritePropertyName("eventReq");
                jsonWriter.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(jsonWriter);
                    Generic_HTTP.PushAccuntSeq(jsonWriter);

                    // When the spec's debug flag is on, the record number is logged before it is
                    // written. The log does not change the body.
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log("****************************** recordNo : " + recordNo);
                    }

                    jsonWriter.WritePropertyName("recordNo");
                    // recordNo is sent unchanged, with no +1 shift, unlike the driver and slot
                    // numbers in other requests.
                    jsonWriter.Write(recordNo);
                }
                jsonWriter.WriteObjectEnd();
            }
            jsonWriter.WriteObjectEnd();
        }

        public void Build(int recordNo)
        {
            WriteBody(recordNo);
        }

    }
}
