/*
 * Drives the HUD for two equipped-item skill slots. Build wraps each slot's icon, effect sprite
 * and cooldown label in an IconData, keyed by slot index. AddData fills the first hidden slot;
 * OnEvent and SetTime address slots by option type; Update ticks only the visible slots. Passive
 * skills light their effect at once, and self-deactivating activations turn it off about a second
 * later.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipItemSkillList : MonoBehaviour {
#region CacheData
	/// <summary>
	/// These three arrays run in parallel by slot and need at least m_SlotCount entries each.
	/// </summary>
	public UISprite[] m_arrSkillEffect;
	public UISprite[] m_arrSkillIcon;
	public UILabel[] m_arrSkillCooltime;

	private readonly int m_SlotCount = 2;
	/// <summary>
	/// The keys run from 0 to m_SlotCount - 1, which is why the loops can index by i up to Count.
	/// </summary>
	private Dictionary<int, IconData> m_IconList = new Dictionary<int, IconData>();
#endregion


#region Variable
	private class IconData
	{			
		// 사용여부
		private bool m_SelfDeActivate = false;

		// 사운드 리셋시간
		private float m_SoundResetDuration = 0f;

		// 스킬 아이콘
		private UISprite m_icon;
		
		// 스킬 이펙트
		private UISprite m_effect;
		private AudioSource m_defaultSound;

		// 쿨타임
		public UILabel m_cooltime;
		
		private UITweener[] m_aIconTweeners;
		private UITweener[] m_aEffectTweeners;

		// 아이템 타입
		private EquipItemDefines.eMainOptionType m_eOptionType = EquipItemDefines.eMainOptionType.MAX_COUNT;
	
		// 스킬 이펙트 재생시간
		private float m_EffectDuration = 1f;

		// 쿨타임 및 지속시간 컬러
		public Color cooltimeColor = new Color(0f, 255f, 235f, 1f);
		public Color durationColor = Color.white;

		public IconData(UISprite _icon, UISprite _effect, UILabel _cooltime)
		{
			m_icon = _icon;
			m_effect = _effect;
			m_cooltime = _cooltime;
			m_cooltime.text = string.Empty;

			// Only the effect's tweeners are collected, so only the effect animates on activation.
			m_aEffectTweeners = m_effect.GetComponentsInChildren<UITweener>();

			// A new slot starts hidden, with its effect off and its icon greyed.
			_Init();
		}

		private void _Init()
		{
			SetVisible(false);
			OnDeActivate();
		}

		public void Update()
		{
			if(m_SoundResetDuration > 0f)
			{
				m_SoundResetDuration = Mathf.Max(m_SoundResetDuration - Time.deltaTime, 0f);
			}

			// When the slot is self-deactivating and its effect is on, the effect counts down from
			// one second and switches off on the first frame at or below zero.
			if(m_SelfDeActivate)
			{
				if(m_effect.enabled)
				{
					if(m_EffectDuration > 0f)
					{
						m_EffectDuration -= Time.deltaTime;
					}
					else
					{
						m_EffectDuration = 0;	
						OnDeActivate();
					}
				}
			}
		}
		
		#region public interface
		public void SetData(EquipItemDefines.eMainOptionType optionType, string spriteName)
		{
			SetVisible(true);
			
			m_eOptionType = optionType;
			m_icon.spriteName = spriteName;
			UIAtlas.Sprite sprite = m_icon.atlas.GetSprite(spriteName);
			// Scales the icon to the sprite's outer pixel size.
			if(sprite != null)
				m_icon.transform.localScale = new Vector3(sprite.outer.width, sprite.outer.height, 1f);
		}

		public void SetVisible(bool visible)
		{
			// Icon visibility doubles as the "slot occupied" flag used by AddData.
			m_icon.enabled = visible;
		}

		public void SetDisable(bool disable)
		{
			if(disable)
			{
				m_icon.color = new Color(0.5f, 0.5f, 0.5f);
				m_cooltime.text = string.Empty;
			}
			else
			{
				m_icon.color = new Color(1f, 1f, 1f); 
			}
		}

		public void OnDeActivate()
		{
			m_effect.enabled = false;

			foreach(UITweener tween in m_aEffectTweeners)
			{
				tween.enabled = false;
				tween.Reset();
			}

			// Deactivating also dims the icon and clears the cooldown text.
			SetDisable(true);
		}
		
		public void OnActivate(bool onoff, bool selfDeActivate)
		{
			m_SelfDeActivate = selfDeActivate;

			m_effect.enabled = true;

			foreach(UITweener tween in m_aEffectTweeners)
			{
				// Only TweenScale tweens restart here, and the one-second effect timer resets only
				// when such a tween exists.
				if(tween.GetType() == typeof(TweenScale))
				{
					m_EffectDuration = 1f;
					tween.enabled = true;
					tween.Reset();
					tween.Play(true);
				}
			}
			
			SetDisable(false);
		}

		public void SetTime(float duration, bool isCooltime)
		{
			if(isCooltime)
			{
				m_cooltime.color = cooltimeColor;
			}
			else
			{
				m_cooltime.color = durationColor;
			}

			// Example: 3.7 shows "3"; zero or less clears the label.
			if(duration <= 0)
				m_cooltime.text = string.Empty;
			else
				m_cooltime.text = ((int)duration).ToString();
		}

		public void OnFinished()
		{
			// 애니메이션 사용후 일정 시간 후부터 사운드 Reset 가능하게 한다.
			m_SoundResetDuration = 0.1f;
		}

		public EquipItemDefines.eMainOptionType GetOptionType()
		{
			return m_eOptionType;
		}

		public bool GetVisible()
		{
			return m_icon.enabled;
		}

		#endregion
	}
#endregion

#region MonoBehaviour

	private void Awake()
	{
		Build();
	}

	private void Update()
	{
		// Hidden slots are skipped, so their effect timers do not run.
		for(int i = 0; i < m_IconList.Count; ++i)
		{
			if(m_IconList[i].GetVisible())
			{
				m_IconList[i].Update();
			}
		}
	}
#endregion

#region public Interface
	public void Build()
	{
		// Cleared first, so calling Build again replaces the slots rather than adding to them.
		m_IconList.Clear();

		for(int i = 0; i < m_SlotCount; ++i)
		{
			IconData icon = new IconData(m_arrSkillIcon[i], m_arrSkillEffect[i], m_arrSkillCooltime[i]);
			m_IconList.Add(i, icon);
		}
	}
	
	public void AddData(EquipItemDefines.eMainOptionType optionType, EquipItemDefines.eSkillType skillType)
	{
		// Takes the first hidden slot; if both slots are shown, the item is not added.
		for(int i = 0; i < m_IconList.Count; ++i)
		{
			if(m_IconList[i].GetVisible() == false)
			{
				// An option type not in GetIconString gets an empty sprite name.
				SetData(i, optionType, skillType, GetIconString(optionType));
				break;
			}
		}
	}

	public void SetData(int index, EquipItemDefines.eMainOptionType optionType, EquipItemDefines.eSkillType skillType, string spriteName)
	{
		if(index >= m_IconList.Count)
			return;

		m_IconList[index].SetData(optionType, spriteName);

		// A passive skill is activated without self-deactivation, so its effect stays on until
		// OnEvent turns it off.
		if(skillType == EquipItemDefines.eSkillType.Passive)
		{
			m_IconList[index].OnActivate(true, false);
		}
	}

	public void OnEvent(EquipItemDefines.eMainOptionType optionType, bool onoff, bool selfdeactive)
	{
		// Every slot holding this option type is updated.
		for(int i = 0; i < m_IconList.Count; ++i)
		{
			if(m_IconList[i].GetOptionType() == optionType)
			{
				if(onoff)
				{
					m_IconList[i].OnActivate(onoff, selfdeactive);
				}
				else
				{
					m_IconList[i].OnDeActivate();
				}
			}
		}
	}

	/// <summary>
	/// Forwards to slot 0, which starts its short sound-reset countdown.
	/// </summary>
	private void OnFinished_0(UITweener t)
	{
		m_IconList[0].OnFinished();
	}
	
	/// <summary>
	/// Forwards to slot 1, in the same way as OnFinished_0.
	/// </summary>
	private void OnFinished_1(UITweener t)
	{
		m_IconList[1].OnFinished();
	}

#endregion
	
	private string GetIconString(EquipItemDefines.eMainOptionType optionType)
	{
		string result = string.Empty;
		
		switch(optionType)
		{
		case EquipItemDefines.eMainOptionType.BullHornBumper:
			result = "img_equipment_Item_01";
			break;
		case EquipItemDefines.eMainOptionType.ChaChaCombo:
			result = "img_equipment_Item_02";
			break;
		case EquipItemDefines.eMainOptionType.HyperBooster:
			result = "img_equipment_Item_03";
			break;
		case EquipItemDefines.eMainOptionType.BladeWheel:
			result = "img_equipment_Item_04";
			break;
		case EquipItemDefines.eMainOptionType.MoneyScore:
			result = "img_equipment_Item_06";
			break;
		case EquipItemDefines.eMainOptionType.AddAccelspeed:
			result = "img_equipment_Item_10";
			break;
		case EquipItemDefines.eMainOptionType.AddWeight:
			result = "img_equipment_Item_05";
			break;
		case EquipItemDefines.eMainOptionType.GetDoubleStar:
			result = "img_equipment_Item_09";
			break;
		case EquipItemDefines.eMainOptionType.MachineGun:
			result = "img_equipment_Item_07";
			break;
		case EquipItemDefines.eMainOptionType.RocketDamage:
			result = "img_equipment_Item_08";
			break;
		}

		return result;
	}

	public void SetTime(EquipItemDefines.eMainOptionType optionType, float time, bool iscooltime)
	{
		for(int i = 0; i < m_IconList.Count; ++i)
		{
			if(m_IconList[i].GetOptionType() == optionType)
			{
				m_IconList[i].SetTime(time, iscooltime);
			}
		}
	}

	/// <summary>
	/// Fades only the cooldown labels over five seconds: to zero in boss mode and back to full
	/// otherwise.
	/// </summary>
	public void OnBossMode(bool bFlag)
	{
		float targetAlpha = 1f;

		if(bFlag)
		{
			targetAlpha = 0f;
		}

		for (int i = 0; i < m_IconList.Count;++i )
		{
			TweenAlpha.Begin(m_IconList[i].m_cooltime.gameObject, 5f, targetAlpha);
		}
	}
}
