/*
 * Shows the player's grand prix rate label only while the feature is enabled and the cached grand
 * prix info reports status "001".
 */
using UnityEngine;

public class GrandPrixRateView : MonoBehaviour {
	
	public UILabel myRateLabel;

	public void UpdateRateLabel()
	{
		// The label is hidden first; only a running grand prix shows it again.
		NGUITools.SetActive(myRateLabel.gameObject, false);
		
		if( ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.GrandPrix) == false ) {
			return;
		}

		HTTP_GrandPrixInfo grandPrixInfo = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");
		// With no cached info the label stays hidden.
		if( grandPrixInfo    != null && 
			grandPrixInfo.status == "001" ) {
			
			NGUITools.SetActive(myRateLabel.gameObject, true);
			SetGrandPrixLabel(grandPrixInfo);
		}		
	}
	
	/// <summary>
	/// Checks the feature switch again, so a direct caller gets no change while it is off.
	/// </summary>
	public void SetGrandPrixLabel(HTTP_GrandPrixInfo grandPrixInfo)
	{
		if( ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.GrandPrix) == false ) {
			return;
		}
			
		// A null bestScore shows the null-user text; otherwise myRate is formatted into the
		// localized "GrandPrixEventMyRate" template.
		if( grandPrixInfo.bestScore != null ) {
		
			string arrivalMesssage = string.Format(Localization.instance.Get("GrandPrixEventMyRate"), grandPrixInfo.myRate);
			myRateLabel.text = arrivalMesssage;
		}
		else {
			string arrivalMesssage = Localization.instance.Get("GrandPrixEventNullUser");
			myRateLabel.text = arrivalMesssage;
		}
	}
}
