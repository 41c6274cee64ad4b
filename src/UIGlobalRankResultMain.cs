using UnityEngine;

/// <summary>
/// Last season's global ranking result: the class reached, the percent and group, and the points
/// the class rewards.
/// </summary>
public class UIGlobalRankResultMain : MonoBehaviour
{
	public UISprite classSprite;
	public UILabel classLabel;
	public UILabel percentLabel;
	public UILabel groupLabel;
	public UILabel rewardLabel;

	public void Init(GlobalRankingCommonData.RewardData rewardData, bool isExistGroup)
	{
		classSprite.spriteName = "GlobalRanking_Grade_" + rewardData.m_LastWeekMyClassNo.ToString();
		classLabel.text = Localization.instance.Get("GlobalRanking_Grade_" + rewardData.m_LastWeekMyClassNo.ToString());
		percentLabel.text = rewardData.m_LastWeekMyRankPercent + "%";
		groupLabel.text = isExistGroup ? rewardData.m_LastWeekMyGroupNo.ToString() : string.Empty;

		GlobalRankingClassData classData = GlobalRankingDataBase.instance.GetClassData(rewardData.m_LastWeekMyClassNo);
		rewardLabel.text = (classData == null) ? string.Empty : classData.m_RewardQuantity.ToString();
	}
}
