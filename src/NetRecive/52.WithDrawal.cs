/*
 * Response holder for the withdrawal request; it reads no fields of its own.
 */
namespace NetRecive {
    public class WithDrawal : NetReciveData {
		public WithDrawal() {

		}
		public enum eType {
			MaxCount,
		}
	}
}
