/*
 * Fills the roulette screen's labels and passes roulette data to m_GotyaRullet. Awake writes the
 * info text; InitResource loads the NormalGotya group, initializes the roulette and shows current
 * and deducted points; InitResult starts the roulette with a server result and shows the remaining
 * points.
 */
using UnityEngine;

public class GlobalRankingGotyaMain : MonoBehaviour
{
	public enum eLabel
	{
		currentPoint,
		wastePoint,
		gotyaInfo,
		
		MaxCount,
	}

	public GlobalRankingGotyaRullet m_GotyaRullet;

	/// <summary>
	/// Indexed by eLabel, so the array must hold the labels in that order.
	/// </summary>
	public UILabel[]	labelObj;

	protected PopupStd.ResultHandle m_GetProductHandle;

	void Awake()
	{
		m_GetProductHandle = _OnGetProductResult;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		sb.Append(Localization.instance.Get("GlobalRankGotyaInfo"));

		// On iOS the SlotMachineWarning text is appended on a new line under the info text.
		if(OSPlatform.instance is OSPlatform_IOS)
		{
			sb.Append("\n");
			sb.Append(Localization.instance.Get("SlotMachineWarning"));
		}

		labelObj[(int)eLabel.gotyaInfo].text	= sb.ToString();
	}

	private void _OnGetProductResult(PopupResult Result)
	{
	}

	void SettingLabel(int wastePoint)
	{
		GlobalRankingDataBase gotyaMgr = GlobalRankingDataBase.instance;
		GlobalRankingCommonData commondata = gotyaMgr.GetCommonData();

		labelObj[(int)eLabel.currentPoint].text	= commondata.m_MyCurrentPoint.ToString();
		labelObj[(int)eLabel.wastePoint].text	= wastePoint.ToString();
	}

	public void	InitResource()
	{
		GlobalRankingGotyaData.ProductGroup productdata = GlobalRankingDataBase.instance.GetGotyaData().GetGroupData(GlobalRankingDefine.eRouletteType.NormalGotya);

		// Without group data the roulette is not initialized and the point labels keep their
		// prefab text.
		if(productdata == null)
		{
			return;
		}
		
		m_GotyaRullet.Init(productdata);

		SettingLabel(productdata.m_deductPoint);
	}

	public void InitResult(NetRecive.GlobalRankingRouletteResult packet)
	{
		m_GotyaRullet.OnStartRullet(packet);
		labelObj[(int)eLabel.currentPoint].text = packet.remainPoint.ToString();
	}

	void _OnGetProductBtn()
	{
		UIGlobalRankingProDuctListPopup.Create(m_GetProductHandle);
	}
}
