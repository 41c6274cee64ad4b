using UnityEngine;
using TelnoTro;

/// <summary>
/// Stands in for the DraveLio SDK's own dialogs: the exit popup answers Cancel by itself and
/// achievements are not shown. Notices and web views still go through the device's plugin.
/// </summary>
public class DraveLioervice_Editor : DraveLioervice
{

	// constructor
	public DraveLioervice_Editor() : base()
	{
	}

	public override void ShowExitPopup()
	{
		ResponseResult a_Result = new ResponseResult();
		
		// @note 게임 취소시
		TelnoTro.ShowExitPopup a_Popup = new TelnoTro.ShowExitPopup();

		// @note Cancel
		a_Popup.popupResult = TelnoTro.ShowExitPopup.ePopupResult.Cancel;
		
		// Dispatches to whatever handle the last ShowNotice or Webview call stored; after
		// ShowBanner or HideBanner that handle is null and nothing is invoked.
		a_Result.InitSuccess(a_Popup);
		DispatchResponse(a_Result);
    }

	/// <summary>
	/// 업적 갱신
	/// </summary>
	///  <remarks> 
	/// 업적관련된 api가 없음
	///  </remarks>
	public override void ShowAchievement(string achievementCode)
	{
	}
}
