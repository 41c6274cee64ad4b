/*
 * Builds the request for the event friend's car data. Its body is the empty object {}, with no
 * token or account fields, and NetRecive.EventFriendInfo parses the reply.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
    public class EventFriendInfo : NetQueryData
    {
        /*
         * EventFriendInfo
         */
        public EventFriendInfo()
        {
            base.BuildInfo("/event/getTurboCharterInfo/", new NetRecive.EventFriendInfo(), eHTTPMethodType.POST);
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
