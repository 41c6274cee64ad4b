using UnityEngine;

/// <summary>
/// A screen-sized colour over a UI root that moves its alpha from one value to another over a
/// time, then reports isEnded. It stays (at its last alpha) until its owner or a scene load
/// removes it. With ignoreTimeScale it runs on the real clock, so it also fades while the game is
/// paused.
/// </summary>
public class FadeEffect : IgnoreTimeScale
{
	protected UITexture m_Texture = null;
	protected float m_FromAlpha = 0f;
	protected float m_ToAlpha = 1f;
	protected float m_Duration = 1f;
	protected float m_Time = 0f;
	protected bool m_IgnoreTimeScale = false;
	protected bool m_IsEnded = false;

	protected GameObject m_FinishTarget = null;
	protected string m_FinishMethod = null;

	public bool isEnded
	{
		get { return m_IsEnded; }
	}

	public static FadeEffect Shot(GameObject parent, Color color, float fromAlpha, float toAlpha, float duration, bool ignoreTimeScale)
	{
		GameObject go = NGUITools.AddChild(parent);
		go.name = "FadeEffect";

		FadeEffect fade = go.AddComponent<FadeEffect>();
		fade.m_Texture = go.AddComponent<UITexture>();
		fade.m_Texture.color = color;
		fade.m_Texture.alpha = fromAlpha;
		fade.m_FromAlpha = fromAlpha;
		fade.m_ToAlpha = toAlpha;
		fade.m_Duration = duration;
		fade.m_IgnoreTimeScale = ignoreTimeScale;
		return fade;
	}

	/// <summary>
	/// A fade that covers a loading; at its end it sends finishMethod to target.
	/// </summary>
	public static void ShotLoading(GameObject parent, GameObject target, string finishMethod, Color color, float fromAlpha, float toAlpha, float duration, bool ignoreTimeScale)
	{
		FadeEffect fade = Shot(parent, color, fromAlpha, toAlpha, duration, ignoreTimeScale);
		fade.m_FinishTarget = target;
		fade.m_FinishMethod = finishMethod;
	}

	void Update()
	{
		if (m_IsEnded)
		{
			return;
		}

		m_Time += m_IgnoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		float rate = (m_Duration > 0f) ? Mathf.Clamp01(m_Time / m_Duration) : 1f;
		m_Texture.alpha = Mathf.Lerp(m_FromAlpha, m_ToAlpha, rate);

		if (rate >= 1f)
		{
			m_IsEnded = true;
			if (m_FinishTarget != null && string.IsNullOrEmpty(m_FinishMethod) == false)
			{
				m_FinishTarget.SendMessage(m_FinishMethod, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
