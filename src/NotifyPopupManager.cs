using System.Collections.Generic;

/// <summary>
/// Runs the automatic popups of a lobby place. Each stage is made on first use and kept across
/// scene loads; garage entries are counted here for the first-enter condition.
/// </summary>
public class NotifyPopupManager
{
	protected static NotifyPopupManager ms_Instance = null;

	protected Dictionary<NotifyPopupDatabase.eStageType, NotifyPopupStage> m_StageList = new Dictionary<NotifyPopupDatabase.eStageType, NotifyPopupStage>();

	public static NotifyPopupManager instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new NotifyPopupManager();
			}
			return ms_Instance;
		}
	}

	public void Execute(NotifyPopupDatabase.eStageType stageType)
	{
		// The lobby counts its own entries (LobbyMain.OnInitialize).
		if (stageType == NotifyPopupDatabase.eStageType.MyCarHouse)
		{
			CRSystem.instance.myCarHouseEnterCount++;
		}

		GetStage(stageType).Execute();
	}

	/// <summary>
	/// The time-attack page asks for last week's time-attack ranking outside the lobby's chain.
	/// </summary>
	public void PopupLastWeekTimeAttack()
	{
		NotifyPopupStageLobby stage = GetStage(NotifyPopupDatabase.eStageType.Lobby) as NotifyPopupStageLobby;
		stage.PopupLastWeekTimeAttack();
	}

	protected NotifyPopupStage GetStage(NotifyPopupDatabase.eStageType stageType)
	{
		NotifyPopupStage stage;
		if (!m_StageList.TryGetValue(stageType, out stage) || stage == null)
		{
			stage = NotifyPopupDatabase.MakeStage(stageType);
			m_StageList[stageType] = stage;
		}
		return stage;
	}
}
