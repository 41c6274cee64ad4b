using UnityEngine;

/// <summary>
/// On the total result: the equipment part a boss race gave.
/// </summary>
public class PartsRewardPop : MonoBehaviour
{
	public UILabel itemNameLabel;
	public UILabel gradeLabel;
	public UILabel countLabel;

	public void InitPartReward(NetRecive.BossResult packet)
	{
		NGUITools.SetActive(gameObject, true);
		itemNameLabel.text = Localization.instance.Get(packet.equipItemName);
		gradeLabel.text = packet.grade;
		countLabel.text = packet.qty.ToString();
	}

	void OnExit()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
