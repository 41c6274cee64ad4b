/*
 * Builds the request for the dummy user list. The body is the empty object {} with no token or
 * account fields, and NetRecive.DummyUserList parses the reply.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
    public class DummyUserList : NetQueryData
    {
        /*
		 * DummyUserList : 더미 유저 리스트 조회			
		 */
        public DummyUserList()
        {
            base.BuildInfo("/user/dummy/list/get/", new NetRecive.DummyUserList(), eHTTPMethodType.POST);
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
