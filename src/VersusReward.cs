/*
 * Popup shown after a versus win, created by VersusResult.CompleteVersusRewardServer. Init reads
 * the cached HTTP_VersusReward reply and sets the player's gold from it. It then writes a message
 * naming the opponent and the reward gold, and maps the reply's rewardFactor onto digit, comma and
 * gold-tier sprites that show the bonus multiplier. Finally it logs the win under the opponent's
 * or the player's user id, depending on the status. SetButton and OnOk use the same status to
 * choose between a return menu and a closing OK button.
 */
using UnityEngine;

public class VersusReward : MonoBehaviour {
	
	
	public UILabel ment;
	public UILabel myGold;
	
	public UISprite firstNum;
	public UISprite secondNum;
	public UISprite type;
	public UISprite comma;
	public UISprite goldSprite;
	public UISprite multilexSprite;
	public GameObject returnMenu;
	
	public UIButton okButton; // Versus로 돌아가기, 받고 돌아가기 BUTTON

	
	/// <summary>
	/// Set in Init before SetButton runs, since SetButton and OnOk both branch on it.
	/// </summary>
	VersusResult.eStatus _status;
	// Use this for initialization
	void Start () {
	
	}

	public void Init(string otherNickName, VersusResult.eStatus status ){

		HTTP_VersusReward reward = (HTTP_VersusReward)HTTP_Recv.instance.GetRecvData("HTTP_VersusReward");
		// Without a cached reply, nothing is filled in and the popup keeps its prefab look.
		if (reward == null)
		{
			Debug.Log("VersusReward :: reward is NULl");
		return;
		}
		if (reward != null) {
			_status = status;
			SetButton();
			PlayerDataBase.instance.goldAmount = reward.remainGoldAmt;		
			
			string str =  Localization.instance.Get("VersusReward"); // Text를 구해온다.
			// The localized text takes the opponent nickname as {0} and the reward gold as {1}.
			str = string.Format(str, otherNickName, reward.rewardGold); // format
			ment.text = str;
			myGold.text = PlayerDataBase.instance.goldAmount.ToString();
			// Every multiplier part is switched on first; the branches below hide the parts a
			// given factor does not use.
			NGUITools.SetActive(firstNum.gameObject, true);
			NGUITools.SetActive(secondNum.gameObject, true);
			NGUITools.SetActive(comma.gameObject, true);
			NGUITools.SetActive(goldSprite.gameObject, true);
			NGUITools.SetActive(multilexSprite.gameObject, true);
			// Falls back to 0.1 if parsing fails, since TryParse sets rate to 0 then. The exact
			// float comparisons below work because parsing "0.1" gives the same float as the
			// literal 0.1f.
			float rate = 0.1f;

			if(Glocalization.instance.spec.isDebugLog)
				Debug.Log("reward.rewardFactor : " + reward.rewardFactor);
			
			if (!float.TryParse(reward.rewardFactor, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rate))
				rate = 0.1f;
			
			if (Glocalization.instance.spec.isDebugLog)
				Debug.Log("reward Factor : " + reward.rewardFactor + "rate : "+ rate + "reward Gold : "+ reward.rewardGold);
			
			// 골드에서 선택된 버튼에 따라서 Gold로 적용시킨 버튼으로 변경해 준다.			
			if (rate == 0.1f) {
				// A fractional factor is drawn as digit, comma, digit: 0.1 shows 0,1 and 1.5 shows
				// 1,5. All of them use the plus sign, and goldSprite picks a gold tier.
				firstNum.spriteName = "NumBonus0";
				secondNum.spriteName = "NumBonus1";
				type.spriteName = "NumBonusPlus";
				goldSprite.spriteName = "VSModeGold0";
				NGUITools.SetActive(comma.gameObject, true);	
			}
			else if (rate == 0.2f) {
				firstNum.spriteName = "NumBonus0";
				secondNum.spriteName = "NumBonus2";
				type.spriteName = "NumBonusPlus";
				goldSprite.spriteName = "VSModeGold0";
				NGUITools.SetActive(comma.gameObject, true);	
			}
			else if (rate == 0.5f) {
				firstNum.spriteName = "NumBonus0";
				secondNum.spriteName = "NumBonus5";
				type.spriteName = "NumBonusPlus";
				goldSprite.spriteName = "VSModeGold0";
				NGUITools.SetActive(comma.gameObject, true);	
			}
			else if (rate == 1.0f) {
				// Whole factors of 1, 2, 4 and 5 show a single digit, so firstNum and the comma
				// are hidden.
				NGUITools.SetActive(firstNum.gameObject, false);
				secondNum.spriteName = "NumBonus1";
				type.spriteName = "NumBonusPlus";
				goldSprite.spriteName = "VSModeGold1";
				NGUITools.SetActive(comma.gameObject, false);				
			}
			else if (rate == 1.5f) {
				firstNum.spriteName = "NumBonus1";
				secondNum.spriteName = "NumBonus5";
				type.spriteName = "NumBonusPlus";
				goldSprite.spriteName = "VSModeGold1";
				NGUITools.SetActive(comma.gameObject, true);
			}
			else if (rate == 2.0f) {
				NGUITools.SetActive(firstNum.gameObject, false);
				secondNum.spriteName = "NumBonus2";
				type.spriteName = "NumBonusPlus";
				goldSprite.spriteName = "VSModeGold2";
				NGUITools.SetActive(comma.gameObject, false);				
			}
			else if (rate == 4.0f) {
				NGUITools.SetActive(firstNum.gameObject, false);
				secondNum.spriteName = "NumBonus4";
				type.spriteName = "NumBonusPlus";
				goldSprite.spriteName = "VSModeGold2";
				NGUITools.SetActive(comma.gameObject, false);				
			}
			else if (rate == 5.0f) {
				NGUITools.SetActive(firstNum.gameObject, false);
				secondNum.spriteName = "NumBonus5";
				type.spriteName = "NumBonusPlus";
				goldSprite.spriteName = "VSModeGold5";
				NGUITools.SetActive(comma.gameObject, false);				
			}
			else if (rate == 10.0f) {
				// Factors 10 and 20 use both digits with no comma.
				firstNum.spriteName = "NumBonus1";
				secondNum.spriteName = "NumBonus0";
				type.spriteName = "NumBonusPlus";
				goldSprite.spriteName = "VSModeGold4";
				NGUITools.SetActive(comma.gameObject, false);	
			}
			else if (rate == 20.0f) {
				firstNum.spriteName = "NumBonus2";
				secondNum.spriteName = "NumBonus0";
				type.spriteName = "NumBonusPlus";
				goldSprite.spriteName = "VSModeGold3";
				NGUITools.SetActive(comma.gameObject, false);	
			}
			else 
			{ // 배수 기능 없이 사용
				// Any other factor, such as 3 or 0.3, hides the multiplier completely and leaves
				// only the message and gold.
				NGUITools.SetActive(firstNum.gameObject, false);
				NGUITools.SetActive(secondNum.gameObject, false);
				NGUITools.SetActive(comma.gameObject, false);
				NGUITools.SetActive(type.gameObject, false);
				NGUITools.SetActive(multilexSprite.gameObject, false);
			}

			if (status == VersusResult.eStatus.ViewResult) {
				// A received challenge is logged under the opponent's user id and
				// versusReceivedSeqNo; a sent one is logged under the player's own id and
				// versusApplyMeSeqNo.
				CRSystem.RankData versusPlayer = CRSystem.instance.GetRankInfo(CRSystem.instance.currentRankType, CRSystem.instance.versusAccountSeq);
				if (versusPlayer!=null)
				Generic_HTTP_Log.MatchWinGold(reward.rewardFactor, reward.rewardGold,versusPlayer.userId, CRSystem.instance.versusReceivedSeqNo);
			}
			else if (status == VersusResult.eStatus.PlayResult) {
				CRSystem.RankData versusUser = CRSystem.instance.GetRankInfo(CRSystem.instance.currentRankType, CRSystem.instance.myAccountSeq);
				if (versusUser!=null)
				Generic_HTTP_Log.MatchWinGold(reward.rewardFactor, reward.rewardGold, versusUser.userId, CRSystem.instance.versusApplyMeSeqNo);
			}
		}
	}
	
	/// <summary>
	/// PlayResult shows the return menu and ViewResult shows the OK button; any other status keeps
	/// the prefab defaults.
	/// </summary>
	void SetButton()
	{
		// VS 결과 보상 볼때 호출 되는 경우가 있으니 VersusReward 버튼을 바꾸자.
		if (_status == VersusResult.eStatus.PlayResult)
		{	NGUITools.SetActive(returnMenu, true);
		    NGUITools.SetActive(okButton.gameObject, false);
		}
		else if (_status == VersusResult.eStatus.ViewResult)
		{	NGUITools.SetActive(returnMenu, false);	
		    NGUITools.SetActive(okButton.gameObject, true);
		}
	}
	
	void OnOk()
	{
		if (_status == VersusResult.eStatus.ViewResult)
		{
			// The two resets below still run after DestroyImmediate and clear CRSystem's own
			// account and sent-challenge sequence numbers.
			DestroyImmediate(this.gameObject);	
			CRSystem.instance.myAccountSeq= 0;
			CRSystem.instance.versusApplyMeSeqNo =0;
		}
	}
}
