/*
 * Builds the whitelist request: a POST whose JSON body is an empty object.
 */
namespace NetQuery {
    public class Whitelist : NetQueryData {
		public Whitelist() {
			Initialize("/service/whitelist/", new NetRecive.Whitelist(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void m_Build( )
		{
			writer.WriteObjectStart();
			writer.WriteObjectEnd();
		}

		public void Build()
		{
			m_Build( );
		}
	}
}
