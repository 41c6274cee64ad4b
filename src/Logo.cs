using UnityEngine;

/// <summary>
/// 타이틀 화면 이전에 게임을 소개하는 로고가 보여지는 Phase 입니다.
/// </summary>
public class Logo : TitlePhase //eTitleStep.StartTitle
{
	public Logo_Character logo_Character;
	public float showTime = 2;

	protected override void Start()
	{
		base.Start();
		// With isShowWhenStart the logo phase starts itself; otherwise it waits for RunPhase.
		if ( isShowWhenStart == true )
		{
			mPhase = ePhase.Logo;
			RunPhase();
		}
		// iOS의 경우 중간에 끊기지 않도록 색깔을 달리한다.
		if ( OSPlatform.instance is OSPlatform_IOS ) 
		{
			bg.color = new UnityEngine.Color(0.96862745f,0.96862745f,0.96862745f); 
		}
	}

	void Update()
	{
		if (isRun == false)
		{
			return;
		}

		// showTime is not reset, so after it reaches zero NextPhase runs again every frame until
		// isRun turns false, which NextPhase does on its first call.
		showTime -= Time.deltaTime;
		if (showTime <= 0)
		{
			NextPhase();
			NGUITools.SetActive(logo_Character.gameObject, false );
		}
	}

	public override void RunPhase()
	{
		base.RunPhase();
		bg.alpha = 1f;
	}
}
