using UnityEngine;

/// <summary>
/// "최초 실행 허용 화면에서 터치해주세요! 문구를 깜빡이는 연출을 담당합니다.
/// </summary>

public class TouchTheScreen : TitlePhase //eTitleStep.StartTitle
{
	private float elapsedTime = 0f;

	protected override void Start()
	{
		base.Start();
	}

	private void Update()
	{
		if ( isRun == false ) 
		{
			return;
		}
		elapsedTime += Time.deltaTime;
		// The 1.5 s blink cycle: no change during the first 1 s, hidden from 1 s to 1.5 s, then
		// shown again with the timer reset.
		if ( elapsedTime < 1f ) 
		{
		} else if ( elapsedTime >= 1.5f ) 
		{
			elapsedTime =0f;
			SetAlpha(1f);
		} else {
			SetAlpha(0f);
		}
	}
}
