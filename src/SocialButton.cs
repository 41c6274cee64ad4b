/*
 * Shows a button as a title phase; a press shows the social login loading text and reports success
 * through the handle set via responseHandle. Start shows the button according to isShowWhenStart,
 * RunPhase shows it and NextPhase hides it.
 */
using UnityEngine;

/// <summary>
/// 소셜 플랫폼으로 로그인하기 위한 버튼 Phase
/// </summary>
public class SocialButton : TitlePhase //eTitleStep.StartTitle
{
	public GameObject button;

	protected ResponseHandle.Handle m_ResponseHandle;

	public ResponseHandle.Handle responseHandle { set { m_ResponseHandle = value; } }

	protected override void Start()
	{
		base.Start();
		NGUITools.SetActive(button, isShowWhenStart);
	}

	void Update()
	{
	}

	public override void RunPhase()
	{
		base.RunPhase();
		NGUITools.SetActive(button, true);
	}

	void OnPressed(GameObject sender)
	{
		string stringCode = SocialPlatformDefines.eStringCode.Social_WaitLogin.ToString( );
		Loading.Create( stringCode );
		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		// responseHandle must be set before the first press, because invoking an unset delegate
		// throws.
		m_ResponseHandle( result );
	}

	public override void NextPhase()
	{
		base.NextPhase();
		NGUITools.SetActive(button, false);
	}
}
