/*
 * Builds the account withdrawal POST request, whose JSON body wraps the session token and account
 * sequence in a withdrawalReq object.
 */
using UnityEngine;

namespace NetQuery {
    public class WithDrawal : NetQueryData {
		public WithDrawal() {
			Initialize("/user/auth/withdrawal/", new NetRecive.WithDrawal(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void m_Build( )
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("withdrawalReq");
			writer.WriteObjectStart();
            // Both helpers are called between the inner object's start and end, so anything they
            // write lands inside withdrawalReq.
            Generic_HTTP.PushToken( writer );
            Generic_HTTP.PushAccuntSeq( writer );
			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}

		public void Build()
		{
			m_Build( );
		}
	}
}
