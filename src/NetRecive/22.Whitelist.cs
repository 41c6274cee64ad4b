/*
 * Reads the whitelist reply: the result string array from the JSON response, and its length, which
 * is zero when the array is null.
 */
namespace NetRecive {
    public class Whitelist : NetReciveData {
		public Whitelist() {

		}
        public string[] result { get { return jsonData.GetStringArray( eType.result.ToString() ); } }
	    public int resultcount { get { return result != null ? result.Length : 0; } }
		public enum eType {
            result,
			MaxCount,
		}
	}
}
