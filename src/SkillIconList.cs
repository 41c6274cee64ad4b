using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The icons of the car's skills. An event lights an icon for ms_LitTime seconds (or keeps it lit),
/// can switch it off for good, or shows a charge as its fill amount.
/// </summary>
public class SkillIconList : MonoBehaviour
{
	public float spacing = 60f;

	private const float ms_LitTime = 1f;
	private const float ms_DimAlpha = 0.5f;

	private class IconData
	{
		public SkillDefines.eAbilityType type;
		public UISprite sprite;
		public UILabel levelLabel;
		public float litTime;
		public bool isDisabled;
	}

	private List<IconData> m_Icons = new List<IconData>();

	/// <summary>Adds the icon of a skill with its level.</summary>
	public void AddData(SkillDefines.eAbilityType type, string iconName, int level)
	{
		IconData data = new IconData();
		data.type = type;
		data.sprite = NGUITools.AddChild<UISprite>(gameObject);
		data.sprite.name = type.ToString();
		data.sprite.spriteName = iconName;
		data.sprite.alpha = ms_DimAlpha;
		data.sprite.cachedTransform.localPosition = new Vector3(m_Icons.Count * spacing, 0f, 0f);
		data.levelLabel = NGUITools.AddChild<UILabel>(data.sprite.gameObject);
		data.levelLabel.text = level.ToString();
		m_Icons.Add(data);
	}

	/// <summary>Lights the icon; selfDeActivate dims it again after a moment, selfDisable switches it off for good.</summary>
	public void OnEvent(SkillDefines.eAbilityType type, bool selfDeActivate, bool selfDisable = false)
	{
		foreach (IconData data in m_Icons)
		{
			if (data.type != type || data.isDisabled) continue;
			if (selfDisable)
			{
				data.isDisabled = true;
				data.sprite.color = Color.gray;
				continue;
			}
			data.sprite.alpha = 1f;
			data.litTime = selfDeActivate ? ms_LitTime : 0f;
		}
	}

	/// <summary>Shows a charge (0..1) as the icon's fill.</summary>
	public void OnEvent(SkillDefines.eAbilityType type, float fillAmount)
	{
		foreach (IconData data in m_Icons)
		{
			if (data.type == type) data.sprite.fillAmount = fillAmount;
		}
	}

	private void Update()
	{
		float dt = Time.deltaTime;
		foreach (IconData data in m_Icons)
		{
			if (data.litTime <= 0f) continue;
			data.litTime -= dt;
			if (data.litTime <= 0f) data.sprite.alpha = ms_DimAlpha;
		}
	}
}
