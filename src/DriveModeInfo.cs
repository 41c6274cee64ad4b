using UnityEngine;
using GameUIModule.TitleScene;

public class DriveModeInfo : MonoBehaviour 
{
	public delegate void DEL_DriveModeSelect();
	[HideInInspector] public event DEL_DriveModeSelect m_delDriveMode;
	[HideInInspector] public event DEL_DriveModeSelect m_delTimeAttackMode;	
	[HideInInspector] public event DEL_DriveModeSelect m_delBossMode;
	
	public UISlider hiddenGauge;
	
	public Title m_Title;
	// Use this for initialization
	void Awake () {
		// The gauge shows progress toward the boss appearing: bossAppearCoin over the appear cost, capped at
		// 1, e.g. 30 of 120 gives 0.25.
		if(Glocalization.instance.spec.isBossMode)
		{
			float percent = Mathf.Min((float)Player.instance.bossAppearCoin/(float)Obf_BossData.coinForAppear,1f);
			hiddenGauge.sliderValue = percent;
		}
	}
	
	private void OnCancel()
	{
		ViewPortCar.instance.SetVisible(true);
		Release();
	}
	
	/// <summary>
	/// The handler runs before the popup destroys itself, and it throws if no handler was
	/// subscribed.
	/// </summary>
	private void OnDriveMode()
	{
		m_delDriveMode();
		Release();
	}
	
	private void OnTimeAttackMode()
	{
		m_delTimeAttackMode();
		Release();
	}
	
	private void OnBossMode()
	{
		m_delBossMode();
		Release();
	}
	
	private void Release()
	{
		DestroyImmediate(gameObject);
	}
}
