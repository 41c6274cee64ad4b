using UnityEngine;

/// <summary>
/// The player's own place in the global (ladder) ranking: class, rank, percent, points, and the
/// marker bar of the class's up and down grade ranges. Without a group only the notice shows.
/// </summary>
public class UIGlobalRankCommon : MonoBehaviour
{
	public UISprite classSprite;
	public UILabel classLabel;
	public UILabel rankLabel;
	public UILabel percentLabel;
	public UILabel pointLabel;
	public GameObject noGroupObj;
	public LobbyRank_GlobalRank_UIMyPosition myPosition;

	protected bool m_IsExistGroup;

	public void Init(GlobalRankingCommonData commonData, bool isExistGroup)
	{
		m_IsExistGroup = isExistGroup;
		NGUITools.SetActive(noGroupObj, !isExistGroup);

		classSprite.spriteName = "GlobalRanking_Grade_" + commonData.m_eClassType.ToString();
		classLabel.text = Localization.instance.Get("GlobalRanking_Grade_" + commonData.m_eClassType.ToString());
		rankLabel.text = commonData.m_MyRank.ToString();
		percentLabel.text = commonData.m_MyRankPercent + "%";
		pointLabel.text = commonData.m_MyCurrentPoint.ToString();

		GlobalRankingClassData classData = GlobalRankingDataBase.instance.GetClassData(commonData.m_eClassType);
		int percent;
		if (isExistGroup && classData != null && int.TryParse(commonData.m_MyRankPercent, out percent))
		{
			NGUITools.SetActive(myPosition.gameObject, true);
			myPosition.SetPositionValue(classData.m_UpGradeRange, classData.m_DownGradeRange, percent, commonData.m_eClassType);
		}
		else
		{
			NGUITools.SetActive(myPosition.gameObject, false);
		}
	}

	/// <summary>
	/// The page shown again redraws from the data already held.
	/// </summary>
	public void OnActive()
	{
		Init(GlobalRankingDataBase.instance.GetCommonData(), m_IsExistGroup);
	}
}
