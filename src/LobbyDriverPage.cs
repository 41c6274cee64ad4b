/*
 * Lobby tab page for drivers that passes activation on to its DriverUnit and decides whether a
 * driver trade may start. OnActive stores PopEndReceiver as the pop-up handler, so a trade pop-up
 * opened afterwards refreshes the trade UI when it closes with Ok.
 */
using UnityEngine;

public class LobbyDriverPage : NNTabDialogPage
{
	protected LobbyMain m_MainMenu;

	public LobbyGameReadyButton readyButton;

	public DriverUnit m_MainUI;

	public GameObject m_CharTradeButton;

	protected PopupStd.ResultHandle m_PopupResultHandle;

	public override void OnInitialize()
	{
		base.OnInitialize();
		m_MainMenu = m_Parent as LobbyMain;
		// The trade button is shown only when the character reward sell content is enabled.
		if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.CharacterRewardSell))
		{
			NNUtil.SetActive(m_CharTradeButton, true);
		}
		else
		{
			NNUtil.SetActive(m_CharTradeButton, false);
		}
	}

	public override void OnActive()
	{
		base.OnActive();
		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Character");
		NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Driver);
		m_PopupResultHandle = PopEndReceiver;
		readyButton.CheckToolBoxItem();
		m_MainUI.OnActive();
	}

	public override void OnDeactive()
	{
		base.OnDeactive();
		m_MainUI.OnDeactive();
	}

	private void GetDriverListCompleteServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[DireverMain::GetDriverListCompleteServet]");
		}
		Loading.ReleaseObject();
	}

	private void GetDriverListFailServer()
	{
		Loading.ReleaseObject();
	}

	private void OnDriverTradePop()
	{
		// With one driver or none owned there is nothing to trade, so only a notice appears.
		if (m_MainUI.haveDriverCount > 1)
		{
			// The cap is the driver count (CRSystem.Count) less one for each of drivers 4, 5 and 6
			// not owned. Owning as many as the cap or more then shows the buy message instead of the
			// trade pop-up.
			int num = CRSystem.instance.Count;
			if (!IsHaveDriver(4))
			{
				num--;
			}
			if (!IsHaveDriver(5))
			{
				num--;
			}
			if (!IsHaveDriver(6))
			{
				num--;
			}
			// Example: Count 7 with drivers 4 and 6 not owned gives a cap of 5. Owning 5 shows the
			// buy message, and owning 3 opens the trade pop-up.
			if (m_MainUI.haveDriverCount >= num)
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "DontTryTradeCharacter_Buy");
			}
			else
			{
				TradeCharacterPop.Create(m_PopupResultHandle);
			}
		}
		else
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "DontTryTradeCharacter");
		}
	}

	public bool IsHaveDriver(int _index)
	{
		// Reads driverList by position, so _index must be within the list.
		return CRSystem.instance.driverList[_index].haveDriver;
	}

	private void PopEndReceiver(PopupResult Result)
	{
		if (Result.resultType == PopupResult.eResultType.Ok)
		{
			m_MainUI.UpdateTradeUI();
		}
	}

	public void OnShowEquipment()
	{
		GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.EquipmentPage);
	}
}
