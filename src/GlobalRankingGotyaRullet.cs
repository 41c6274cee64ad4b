using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The ladder-point roulette: its prizes around the wheel, a spin paid with points on the server,
/// and the prize it lands on.
/// </summary>
public class GlobalRankingGotyaRullet : MonoBehaviour
{
	public UILabel[] productLabels;
	public UILabel resultLabel;
	public GlobalRankingGotyaLightAnim lightAnim;
	public float spinTime = 3f;

	protected GlobalRankingGotyaData.ProductGroup m_ProductGroup;
	protected bool m_IsSpin = false;

	public void Init(GlobalRankingGotyaData.ProductGroup productGroup)
	{
		m_ProductGroup = productGroup;
		List<GlobalRankingGotyaData.Product> products = productGroup.m_ProductList;
		for (int i = 0; i < productLabels.Length; ++i)
		{
			productLabels[i].text = (i < products.Count) ? products[i].m_ProductName : string.Empty;
		}
		resultLabel.text = string.Empty;
	}

	/// <summary>
	/// The spin button: too few points shows a message, otherwise the popup asks the server.
	/// </summary>
	void OnSpin()
	{
		if (m_IsSpin || m_ProductGroup == null)
		{
			return;
		}
		if (GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint < m_ProductGroup.m_deductPoint)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "GlobalRankShortPoint");
			return;
		}
		m_IsSpin = true;
		UIGlobalRankingGotyaPopup popup = UIGlobalRankingGotyaPopup.ms_Instance;
		popup.StartCoroutine(popup.InitGotyaResultCoroutine());
	}

	public void OnStartRullet(NetRecive.GlobalRankingRouletteResult packet)
	{
		StartCoroutine(Spin(packet.productNo));
	}

	IEnumerator Spin(int productNo)
	{
		m_IsSpin = true;
		lightAnim.AnimationStart();

		yield return new WaitForSeconds(spinTime);

		lightAnim.AnimationStop();
		foreach (GlobalRankingGotyaData.Product product in m_ProductGroup.m_ProductList)
		{
			if (product.m_ProductNo == productNo)
			{
				resultLabel.text = product.m_ProductName;
			}
		}
		m_IsSpin = false;
	}
}
