using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows a number as a row of digit sprites, spriteHead + digit (':' and '.' as spriteHead + "colon"
/// and "dot"), one child sprite per character laid out from the left at spacing apart.
/// </summary>
public class SortNumericSprite : MonoBehaviour
{
	public string spriteHead = "num_";
	public float spacing = 20f;

	private List<UISprite> m_Sprites = new List<UISprite>();
	private string m_Text = string.Empty;

	/// <summary>The characters shown.</summary>
	public string text
	{
		get { return m_Text; }
	}

	public void SetNumericSprite(int num)
	{
		_Show(num.ToString());
	}

	/// <summary>Shows a time in milliseconds as m:ss.cc; 83450 shows 1:23.45.</summary>
	public void SetDateTimeSprite(int milliseconds)
	{
		int centi = (milliseconds / 10) % 100;
		int sec = (milliseconds / 1000) % 60;
		int min = milliseconds / 60000;
		_Show(string.Format("{0}:{1:00}.{2:00}", min, sec, centi));
	}

	private void _Show(string value)
	{
		m_Text = value;
		while (m_Sprites.Count < value.Length)
		{
			UISprite sprite = NGUITools.AddChild<UISprite>(gameObject);
			sprite.name = "Digit" + m_Sprites.Count;
			sprite.cachedTransform.localPosition = new Vector3(m_Sprites.Count * spacing, 0f, 0f);
			m_Sprites.Add(sprite);
		}

		for (int i = 0; i < m_Sprites.Count; ++i)
		{
			UISprite sprite = m_Sprites[i];
			if (i >= value.Length)
			{
				NGUITools.SetActive(sprite.gameObject, false);
				continue;
			}
			NGUITools.SetActive(sprite.gameObject, true);
			char c = value[i];
			string tail = c == ':' ? "colon" : c == '.' ? "dot" : c.ToString();
			sprite.spriteName = spriteHead + tail;
		}
	}
}
