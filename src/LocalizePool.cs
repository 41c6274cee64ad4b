using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The labels under one UI object, found by their object names, so a page can fill them by name.
/// Init collects them, inactive ones included; a name no label has is left alone.
/// </summary>
public class LocalizePool : MonoBehaviour
{
	protected Dictionary<string, UILabel> m_LabelPool = null;

	public static Localization CreateLocalizeObject()
	{
		return Localization.instance;
	}

	public void Init()
	{
		m_LabelPool = new Dictionary<string, UILabel>();

		UILabel[] labels = GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < labels.Length; ++i)
		{
			m_LabelPool[labels[i].name] = labels[i];
		}
	}

	public UILabel GetLabel(string labelName)
	{
		UILabel label = null;
		if (m_LabelPool != null)
		{
			m_LabelPool.TryGetValue(labelName, out label);
		}
		return label;
	}

	/// <summary>
	/// Puts text into the label; with args, text is a format whose {n} they fill.
	/// </summary>
	public void SetLabel(string labelName, string text, params object[] args)
	{
		UILabel label = GetLabel(labelName);
		if (label != null)
		{
			label.text = (args.Length > 0) ? string.Format(text, args) : text;
		}
	}

	/// <summary>
	/// Puts the localized text of key into the label.
	/// </summary>
	public void SetLocalize(string labelName, string key)
	{
		SetLabel(labelName, Localization.instance.Get(key));
	}

	public void SetLabelActive(string labelName, bool isActive)
	{
		UILabel label = GetLabel(labelName);
		if (label != null)
		{
			NNUtil.SetActive(label.gameObject, isActive);
		}
	}

	public void SetColor(string labelName, Color color)
	{
		UILabel label = GetLabel(labelName);
		if (label != null)
		{
			label.color = color;
		}
	}
}
