using UnityEngine;

/// <summary>
/// 지역화에서 설정한 타이틀 화면 호출을 지원하는 pahse 을 위한 컴포넌트
/// </summary>
public class TitlePhase : MonoBehaviour //eTitleStep.StartTitle
{
	public enum ePhase
	{
		Logo,
		Title_Fade,
		Title_Anim,
		Title_ServiceCheck,
		Title_Notice,
		Title_ContentsDown,
		Title_ContentsDownCheck,
		Title,
		Title_KakaoReady,
		Title_KakaoLogin,
		Title_GuestLogin,
		Title_KakaoDataLoading,
		Title_ServerLogin,
		Title_ReadyStart,
		Title_LoadTradeCarValueDB,
		Title_CoroutineNetReciveData,
		Title_MainInteractionProcess,
		Start,
		Done,
	}

	protected UIWidget[] widgetList;
	protected UIPanel panel;
	protected bool isRun;	//phase 체크
	protected ePhase mPhase;
	public bool isShowWhenStart;
	public TitlePhase nextObject;
	public UISprite bg;
	protected virtual void Awake()
	{
		widgetList = GetComponentsInChildren<UIWidget>();

		// 부모를 찾아 올라가면서 UIPanel 이 있는곳에 panel 을 설정함 
		Transform tmp = transform.parent;
		// Climbs parents until a UIPanel is found; if no ancestor has one, tmp becomes null and
		// GetComponent throws, so every phase must sit under a panel.
		while ( true ) 
		{
			UIPanel pn = tmp.GetComponent<UIPanel>();
			if( pn != null ) 
			{
				panel = pn;
				break;
			}
			tmp = tmp.parent;
		}
	}

	/// <summary>
	/// phase running time.
	/// </summary>
	protected virtual void Start()
	{
		SetAlpha(isShowWhenStart ? 1f : 0f);	

		// Widgets start fully shown and the phase starts running only when isShowWhenStart is set;
		// otherwise the phase waits for RunPhase from a previous phase.
		isRun = isShowWhenStart;	
	}

	public virtual void RunPhase()
	{
		isRun = true;
		SetAlpha(1f);
	}

	/// <summary>
	/// Hides this phase and hands control to nextObject; with no nextObject the chain simply stops
	/// here.
	/// </summary>
	public virtual void NextPhase()
	{
		isRun = false;
		SetAlpha(0f);

		if (nextObject != null)
		{
			nextObject.RunPhase();
		}
	}

	protected void SetAlpha(float a)
	{
		// Alpha is clamped to 0..1, so callers may pass any value.
		a = Mathf.Clamp(a, 0f, 1f);

		foreach (var widget in widgetList)
		{
			 widget.alpha = a;
		}
	}
}
