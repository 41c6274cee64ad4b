using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays the pickups on the road ahead of the player: an oil checkpoint gate across the road at growing
/// intervals, a coin at every coinDistance and a drawn pickup at every itemDistance. Items come from
/// "Car/Item_" + item type, pooled per type.
/// </summary>
public class ItemGroup : MonoBehaviour
{
	/// <summary>Road units from the start to the first checkpoint; each stage adds oilStepAdd.</summary>
	public float oilDistance = 400f;
	public float oilStepAdd = 50f;
	/// <summary>Points of a checkpoint at the first stage; each stage adds as much again.</summary>
	public int checkPointScore = 1000;
	public float coinDistance = 30f;
	public float itemDistance = 150f;
	/// <summary>Stars a cleared boss scatters, twice as many with the bonus.</summary>
	public int bossRewardStars = 3;

	/// <summary>Until the first nitro is taken every drawn pickup is a nitro.</summary>
	[System.NonSerialized] public bool firstNitro;

	/// <summary>Items are laid this far ahead of the player.</summary>
	private const float ms_PreCreateDistance = 80f;
	private static readonly Item.eItemType[] ms_DrawTypes = new Item.eItemType[] { Item.eItemType.Nitro, Item.eItemType.Magnet, Item.eItemType.Shadow, Item.eItemType.Bumper, Item.eItemType.SpeedUp };
	private static readonly float[] ms_DrawWeights = new float[] { 25f, 20f, 15f, 20f, 20f };

	private Dictionary<Item.eItemType, List<Item>> m_Pools = new Dictionary<Item.eItemType, List<Item>>();
	private float m_PrevOilPoint;
	private float m_NextOilPoint;
	private float m_OilSpawnPoint;
	private int m_NextOilIndex;
	private int m_SpawnOilIndex;
	private float m_CoinSpawnPoint;
	private float m_ItemSpawnPoint;

	/// <summary>Points the checkpoint being taken is worth.</summary>
	public int checkPoint
	{
		get { return checkPointScore * (Player.instance.mapStep + 1); }
	}

	private void Start()
	{
		m_PrevOilPoint = 0f;
		m_NextOilPoint = oilDistance;
		m_OilSpawnPoint = oilDistance;
		m_NextOilIndex = m_SpawnOilIndex = 1;
		m_CoinSpawnPoint = coinDistance;
		m_ItemSpawnPoint = itemDistance;
		firstNitro = false;
	}

	/// <summary>Share of the way from the last checkpoint to the next one, 0..1.</summary>
	public float GetNextOilLength()
	{
		float moved = Player.instance.moveDistance;
		return Mathf.Clamp01((moved - m_PrevOilPoint) / (m_NextOilPoint - m_PrevOilPoint));
	}

	private void Update()
	{
		Player player = Player.instance;
		if (!player.isGameStart || player.isPause || player.isTutorial) return;

		float moved = player.moveDistance;
		while (moved >= m_NextOilPoint)
		{
			m_PrevOilPoint = m_NextOilPoint;
			m_NextOilPoint = _NextOilPoint(m_NextOilPoint, m_NextOilIndex++);
		}

		if (player.isBossMode) return;

		float ahead = moved + ms_PreCreateDistance;
		while (ahead >= m_OilSpawnPoint)
		{
			// The checkpoint is one gate across the whole road (its prefab's collider is that wide).
			_Make(Item.eItemType.Oil, 0, m_OilSpawnPoint - moved);
			m_OilSpawnPoint = _NextOilPoint(m_OilSpawnPoint, m_SpawnOilIndex++);
		}
		while (ahead >= m_CoinSpawnPoint)
		{
			_Make(Item.eItemType.Coin, CustomRandom.Range(0, 5) - 2, m_CoinSpawnPoint - moved);
			m_CoinSpawnPoint += coinDistance;
		}
		while (ahead >= m_ItemSpawnPoint)
		{
			_Make(_DrawItemType(), CustomRandom.Range(0, 5) - 2, m_ItemSpawnPoint - moved);
			m_ItemSpawnPoint += itemDistance;
		}
	}

	/// <summary>The checkpoint after the index-th one: each gap is oilStepAdd longer than the one before.</summary>
	private float _NextOilPoint(float point, int index)
	{
		return point + oilDistance + oilStepAdd * index;
	}

	/// <summary>Draws a pickup by weight, each raised by the ability's rate for its kind.</summary>
	private Item.eItemType _DrawItemType()
	{
		if (!firstNitro) return Item.eItemType.Nitro;

		PlayerAbility ability = Player.instance.Ability;
		float[] weights = new float[ms_DrawWeights.Length];
		float total = 0f;
		for (int i = 0; i < weights.Length; ++i)
		{
			float rate = 0f;
			switch (ms_DrawTypes[i])
			{
				case Item.eItemType.Nitro: rate = ability.m_ItemGetNitroRate; break;
				case Item.eItemType.Magnet: rate = ability.m_ItemGetMagnetRate; break;
				case Item.eItemType.Shadow: rate = ability.m_ItemGetShadowRate; break;
				case Item.eItemType.Bumper: rate = ability.m_ItemGetBumperRate; break;
			}
			weights[i] = ms_DrawWeights[i] * (1f + rate);
			total += weights[i];
		}

		float roll = CustomRandom.Range(0, 1000) * total / 1000f;
		for (int i = 0; i < weights.Length; ++i)
		{
			if (roll < weights[i]) return ms_DrawTypes[i];
			roll -= weights[i];
		}
		return ms_DrawTypes[weights.Length - 1];
	}

	/// <summary>A cleared boss leaves stars on its lane ahead of the car.</summary>
	public void ScatterBossReward(int line, bool isBonus)
	{
		Player player = Player.instance;
		player.bossRewardCount++;
		int count = isBonus ? bossRewardStars * 2 : bossRewardStars;
		for (int i = 0; i < count; ++i)
		{
			_Make(Item.eItemType.Star, Mathf.Clamp(line, -2, 2), 20f + i * 5f);
		}
	}

	private Item _Make(Item.eItemType itemType, int line, float z)
	{
		List<Item> pool;
		if (!m_Pools.TryGetValue(itemType, out pool))
		{
			pool = new List<Item>();
			m_Pools[itemType] = pool;
		}

		Item item = null;
		foreach (Item it in pool)
		{
			if (!NGUITools.GetActive(it.gameObject))
			{
				item = it;
				break;
			}
		}
		if (item == null)
		{
			GameObject prefab = ResourceByOption.Load("Car/Item_" + itemType) as GameObject;
			GameObject go = Instantiate(prefab) as GameObject;
			GOStatic.SetParent(go, gameObject);
			item = go.GetComponent<Item>();
			pool.Add(item);
		}

		NGUITools.SetActive(item.gameObject, true);
		item.Init(line, (int)(z + Player.instance.transform.localPosition.z), 0);
		return item;
	}
}
