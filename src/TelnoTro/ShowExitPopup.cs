/*
 * Response data for the exit popup, holding whether it reported Ok or Cancel.
 */
using LitJson;


namespace TelnoTro
{
	public class ShowExitPopup:ResponseResultData
	{
		public enum ePopupResult
		{
			Ok,
			Cancel,
			MaxCount
		}
		
		protected ePopupResult										m_PopupResult;

		public ePopupResult	popupResult
		{
			get{ return m_PopupResult;  }
			set{ m_PopupResult = value; }
		}
	}
}
