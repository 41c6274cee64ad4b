/*
 * Handles the token verification reply by copying the token it carries onto the shared HTTP
 * instance. When debug logging is on, it logs the values before and after the copy.
 */
namespace NetRecive {
    public class Verifytoken : NetReciveData {
        public Verifytoken() {

        }
        public void m_SetVerifytoken()
        {
            if ( Glocalization.instance.spec.isDebugLog )
            {
                UnityEngine.Debug.Log( "SetVerifytoken HTTP.instance.token start  ="+HTTP.instance.token );
            }
            // Overwrites whatever token HTTP held, with no check on the new value.
            HTTP.instance.token = this.token;
            if ( Glocalization.instance.spec.isDebugLog )
            {
                UnityEngine.Debug.Log( "SetVerifytoken HTTP.instance.token ="+HTTP.instance.token );
            }
        }

		public void SetVerifytoken()
        {
            m_SetVerifytoken();
        }
		public enum eType {
			MaxCount,
		}
	}
}
