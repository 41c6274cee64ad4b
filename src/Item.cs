using UnityEngine;

/// <summary>
/// A pickup or hurdle on the road. Init puts it on a lane at a distance and layer height; the
/// player's collision pass hands it to Player.GetItem, which then tells it through ClashProc that it
/// was taken.
/// </summary>
public class Item : Car
{
	public enum eItemType
	{
		Coin = 0,
		Gold10,
		Gold20,
		Gold30,
		Gold50,
		DropGold10,
		DropGold20,
		DropGold30,
		DropGold50,
		Oil,
		Nitro,
		Magnet,
		SpeedUp,
		Barricades,
		Bumper,
		Shadow,
		OilSpots,
		BombDrum,
		Jewel,
		JewelSmall,
		GoalLine,
		DirectionCollider,
		Star,
	}

	public eItemType itemType;
	/// <summary>Seconds the item's effect lasts (nitro, magnet, shadow).</summary>
	public int duration;
	/// <summary>Effect shown where the item is taken.</summary>
	public GameObject getEffectPrefab;
	/// <summary>The item scrolls with the road by itself; a magnet takes it over while pulling it in.</summary>
	[System.NonSerialized] public bool isSelfMove = true;
	[System.NonSerialized] public bool isDestroy;

	/// <summary>One layer of height is 1.75 units.</summary>
	protected const float ms_LayerHeight = 1.75f;

	/// <summary>Puts the item on a lane at z pos and the given layer.</summary>
	public virtual void Init(int line, int pos, int height)
	{
		mTrans = transform;
		type = eType.Item;
		baseData = GetComponentInChildren<BaseData>();
		m_Line = line;
		mTrans.localPosition = new Vector3(line * Background.lineSpace, height * ms_LayerHeight, pos);
		isDestroy = false;
		isSelfMove = true;
		if (!carList.Contains(this)) carList.Add(this);
	}

	private void Update()
	{
		Player player = Player.instance;
		if (player.isPause || player.isTutorial) return;

		Vector3 pos = mTrans.localPosition;
		if (pos.z < -5f || (isDestroy && !_IsEffectPlaying()))
		{
			_Release();
			return;
		}

		if (isDestroy) return;

		// A magnet pulls coins that come within its length straight to the car.
		float magnet = player.Ability != null ? player.Ability.m_MagnetLength : 0f;
		if (magnet > 0f && _IsCoin() && Vector3.Distance(pos, player.mTrans.localPosition) <= magnet)
		{
			isSelfMove = false;
			mTrans.localPosition = Vector3.MoveTowards(pos, player.mTrans.localPosition, Mathf.Max(player.moveLength * 2f, Time.deltaTime * 20f));
			return;
		}

		if (isSelfMove)
		{
			pos.z -= player.moveLength;
			mTrans.localPosition = pos;
		}
	}

	private bool _IsCoin()
	{
		return itemType <= eItemType.DropGold50;
	}

	private GameObject m_Effect;

	private bool _IsEffectPlaying()
	{
		if (crashSound != null && crashSound.isPlaying) return true;
		return m_Effect != null && m_Effect.GetComponent<ParticleSystem>() != null && m_Effect.GetComponent<ParticleSystem>().IsAlive();
	}

	private void _Release()
	{
		isDestroy = true;
		carList.Remove(this);
		NGUITools.SetActiveChildren(gameObject, true);
		NGUITools.SetActive(gameObject, false);
	}

	/// <summary>Taken by the player: the model hides while the effect and the sound play out.</summary>
	public override void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
		isDestroy = true;
		carList.Remove(this);
		NGUITools.SetActiveChildren(gameObject, false);

		if (crashSound != null) crashSound.Play();
		if (getEffectPrefab != null)
		{
			if (m_Effect == null)
			{
				m_Effect = Instantiate(getEffectPrefab) as GameObject;
				GOStatic.SetParent(m_Effect, gameObject);
			}
			NGUITools.SetActive(m_Effect, true);
			ParticleSystem ps = m_Effect.GetComponent<ParticleSystem>();
			if (ps != null) ps.Play();
		}
	}
}
