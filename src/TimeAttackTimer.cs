using UnityEngine;

/// <summary>
/// The time-attack clock: runs while the race runs and stops at the finish line. The play time in
/// seconds is the run's result.
/// </summary>
public class TimeAttackTimer : MonoBehaviour
{
	public UILabel timeLabel;

	private float m_PlayTime;
	private bool m_IsStop;

	public float GetPlayTime()
	{
		return m_PlayTime;
	}

	public void StopTimer()
	{
		m_IsStop = true;
	}

	public void ResetTimer()
	{
		m_PlayTime = 0f;
		m_IsStop = false;
	}

	private void Update()
	{
		Player player = Player.instance;
		if (m_IsStop || !player.isGameStart || player.isPause) return;
		m_PlayTime += Time.deltaTime;
		int ms = (int)(m_PlayTime * 1000f);
		timeLabel.text = string.Format("{0}:{1:00}.{2:00}", ms / 60000, (ms / 1000) % 60, (ms / 10) % 100);
	}
}
