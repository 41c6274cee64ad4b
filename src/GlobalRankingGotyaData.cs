using System.Collections.Generic;

//////////////////////////////////////////////////////
// GlobalRankingGotyaData
// : 래더 포인트 룰렛 정보를 저장
//////////////////////////////////////////////////////
public class GlobalRankingGotyaData
{
	/// <summary>
	/// One prize a roulette can land on.
	/// </summary>
	public class Product
	{
		public int    m_ProductNo;
		public string m_ProductName;
		public int    m_ProductType;
		public string m_ImgUrl;
		public int    m_RemainCount;
	}

	/// <summary>
	/// One roulette: the ladder points a spin costs and the prizes on it.
	/// </summary>
	public class ProductGroup
	{
		public GlobalRankingDefine.eRouletteType m_eRouletteType;
		public int m_deductPoint;
		public List<Product> m_ProductList = new List<Product>();
	}

	/// <summary>
	/// Replaces every roulette with the server's. Prizes go to the roulette their type names; a
	/// prize for a roulette the reply does not list is dropped.
	/// </summary>
	public void Build(NetRecive.GlobalRankingGotyaInfo packet)
	{
		m_GroupContainer.Clear();

		int groupCount = packet.productTypeList == null ? 0 : packet.productTypeList.Length;
		for (int i = 0; i < groupCount; i++)
		{
			ProductGroup group = new ProductGroup();
			group.m_eRouletteType = (GlobalRankingDefine.eRouletteType)(packet.rouletteType(i) - 1);
			group.m_deductPoint = packet.deductPoint(i);
			m_GroupContainer[group.m_eRouletteType] = group;
		}

		int productCount = packet.productList == null ? 0 : packet.productList.Length;
		for (int i = 0; i < productCount; i++)
		{
			ProductGroup group = GetGroupData((GlobalRankingDefine.eRouletteType)(packet.productRouletteType(i) - 1));
			if (group == null)
			{
				continue;
			}

			Product product = new Product();
			product.m_ProductNo = packet.productNo(i);
			product.m_ProductName = packet.productName(i);
			product.m_ProductType = packet.productType(i);
			product.m_ImgUrl = packet.imgUrl(i);
			product.m_RemainCount = packet.remainProductCount(i);
			group.m_ProductList.Add(product);
		}
	}

	/// <summary>
	/// Null until the server has listed this roulette.
	/// </summary>
	public ProductGroup GetGroupData(GlobalRankingDefine.eRouletteType rouletteType)
	{
		ProductGroup group = null;
		m_GroupContainer.TryGetValue(rouletteType, out group);
		return group;
	}

	protected Dictionary<GlobalRankingDefine.eRouletteType, ProductGroup> m_GroupContainer = new Dictionary<GlobalRankingDefine.eRouletteType, ProductGroup>();
}
