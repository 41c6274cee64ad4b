using UnityEngine;
using System.Collections;

/// <summary>
/// A set of automatic popups shown at one place of the lobby. The subclass's _Execute shows them one
/// at a time; each step resets the state data, shows its popup with m_PopupResultHandle and waits in
/// PopupResultCheck until the popup reports. Only one stage runs at a time; a stage asked while
/// another runs waits for it.
/// </summary>
public abstract class NotifyPopupStage : MonoBehaviour
{
	public class PopupStateData
	{
		public bool isPassCondition;
		public bool isRecive;
		public PopupResult result;

		public void Reset()
		{
			isPassCondition = false;
			isRecive = false;
			result = null;
		}
	}

	protected static NotifyPopupStage ms_ExecutingStage = null;

	protected NotifyPopupDatabase.eStageType m_eStageType;
	protected PopupStateData m_PopupStateData = new PopupStateData();
	protected PopupStd.ResultHandle m_PopupResultHandle;
	protected bool m_IsExecute = false;

	public NotifyPopupStage()
	{
		m_PopupResultHandle = OnPopupResult;
	}

	public NotifyPopupDatabase.eStageType stageType
	{
		get { return m_eStageType; }
	}

	public bool isExecute
	{
		get { return m_IsExecute; }
	}

	/// <summary>
	/// Does nothing while this stage is already running or when _Execute has no popups (null).
	/// </summary>
	public void Execute()
	{
		if (m_IsExecute)
		{
			return;
		}

		IEnumerator routine = _Execute();
		if (routine == null)
		{
			return;
		}

		m_IsExecute = true;
		StartCoroutine(_ExecuteProcess(routine));
	}

	IEnumerator _ExecuteProcess(IEnumerator routine)
	{
		while (ms_ExecutingStage != null && ms_ExecutingStage != this)
		{
			yield return null;
		}
		ms_ExecutingStage = this;

		yield return StartCoroutine(routine);

		ms_ExecutingStage = null;
		m_IsExecute = false;
	}

	protected abstract IEnumerator _Execute();

	protected void ResetPopupStateData()
	{
		m_PopupStateData.Reset();
	}

	protected void OnPopupResult(PopupResult Result)
	{
		m_PopupStateData.isRecive = true;
		m_PopupStateData.result = Result;
	}

	IEnumerator PopupResultCheck()
	{
		while (!m_PopupStateData.isRecive)
		{
			yield return null;
		}
	}
}
