/*
 * Builds the service inspection check request. Its body is the empty JSON object {}, so no token
 * or account sequence is sent, and the reply exposes ClientFlag.
 */
using UnityEngine;
using static NetDispatcher;
using NetRecive;

namespace NetQuery
{
    public class CheckService : NetQueryData
    {
        public CheckService()
        {
            base.BuildInfo("/service/inspection/check/", new NetRecive.CheckService(), eHTTPMethodType.POST);
        }

        public void WriteBody()
        {
            jsonWriter.WriteObjectStart();
            jsonWriter.WriteObjectEnd();
        }

        public void Build()
        {
            WriteBody();
        }
    }
}
