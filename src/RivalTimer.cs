using UnityEngine;

/// <summary>
/// The rival battle clock: counts down from timeLimit while a rival race runs, and on the result
/// hands over to the rival result cut-in.
/// </summary>
public class RivalTimer : MonoBehaviour
{
	/// <summary>Used as an index into the cut-in's sprites: Success must stay 0 and Fail 1.</summary>
	public enum eTypeRivalState
	{
		Success = 0,
		Fail,
	}

	public UILabel timeLabel;
	/// <summary>Seconds of a rival race, as long as the rival's own time limit.</summary>
	public float timeLimit = 30f;

	[System.NonSerialized] public float remainTime;
	[System.NonSerialized] public bool isRunning;

	private void Start()
	{
		if (!isRunning) NGUITools.SetActive(timeLabel.gameObject, false);
	}

	public void OnStart()
	{
		remainTime = timeLimit;
		isRunning = true;
		timeLabel.text = Mathf.CeilToInt(remainTime).ToString();
		NGUITools.SetActive(timeLabel.gameObject, true);
	}

	private void Update()
	{
		if (!isRunning || Player.instance.isPause) return;
		remainTime = Mathf.Max(remainTime - Time.deltaTime, 0f);
		timeLabel.text = Mathf.CeilToInt(remainTime).ToString();
	}

	public void OnResult(eTypeRivalState state)
	{
		isRunning = false;
		NGUITools.SetActive(timeLabel.gameObject, false);
		RivalResultCutin cutin = FindObjectOfType(typeof(RivalResultCutin)) as RivalResultCutin;
		if (cutin != null) cutin.StartCutin(state);
	}
}
