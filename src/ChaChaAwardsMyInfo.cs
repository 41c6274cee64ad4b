/*
 * Fills the award info panel: the rank and value as plain integers, plus a per-category
 * description and a shared reward description from localization.
 */
using UnityEngine;


public class ChaChaAwardsMyInfo : MonoBehaviour
{
    public UILabel rankNum;
    public UILabel iValue;

    public UILabel descLabel;
    public UILabel awardDescriptionLabel;

    #region public
    
    # region awardMyRank
    /// <summary>
    /// Called by ChaChaAwardsMyInfoPop.Create; the description key is built from the enum name, so
    /// BestGold reads "ChaChaAwards_BestGold_Desc".
    /// </summary>
    public void initMyInfo(int _rankNum, int _iValue, ChaChaAwards.eAwards _awardsType)
    {
        rankNum.text = _rankNum.ToString();
        iValue.text = _iValue.ToString();

        // Desc_Label
        descLabel.text = Localization.instance.Get("ChaChaAwards_" + _awardsType.ToString() + "_Desc");
        
        // AwardDescription_Label = "보상 조건 점수 설명"
        awardDescriptionLabel.text = Localization.instance.Get("ChaChaAwards_Reward_Desc");
    }
    #endregion

    #endregion
}
