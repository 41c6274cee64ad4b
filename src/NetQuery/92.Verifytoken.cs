/*
 * Builds the token verification POST request, sending the given string as securityToken inside a
 * tokenReq object. The finished JSON is written to the Unity log when the spec's debug-log flag is
 * set.
 */
namespace NetQuery {
    public class Verifytoken : NetQueryData {
        public Verifytoken() {
            Initialize("/user/auth/Verifytoken/", new NetRecive.Verifytoken(), NetDispatcher.eHTTPMethodType.POST);
        }
        public void m_Build( string a )
        {
            writer.WriteObjectStart();
            writer.WritePropertyName("tokenReq");
            writer.WriteObjectStart();
            writer.WritePropertyName("securityToken");
            writer.Write(a);
            writer.WriteObjectEnd();
            writer.WriteObjectEnd();
            // The log comes after both objects are closed, so it shows the complete body as sent.
            if ( Glocalization.instance.spec.isDebugLog )
            {
                UnityEngine.Debug.Log( "send Verifytoken packet ="+writer.ToString() );
            }
        }

		public void Build(string a)
		{
			m_Build( a );
		}
	}
}
