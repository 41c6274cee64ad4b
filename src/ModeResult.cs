/*
 * Sets up the per-mode result panel once: a mode title, the button set, and either the mode's
 * score list or, in time attack, the time score. In hurdle mode outside time attack only an OK
 * button leading to the total result is shown. Otherwise three buttons return to a lobby tab and
 * the gold amount is shown. Returning clears the player, picks the lobby tab, puts an attached
 * random driver back to the main driver and loads the lobby scene.
 */
using UnityEngine;

public class ModeResult : MonoBehaviour
{
  public enum eButton
  {
    OkButton = 0,
    ReturnMyCarHouse,
    ReturnRank,
    ReturnShop
  }

  public ResultManager m_ResultManager;
  public TimeAttackScore m_TimeAttackScore;
  public ModeScoreList m_ScoreList;
  public UILabel m_TitleName;
  /// <summary>
  /// Indexed by eButton, so the inspector order must match OkButton, ReturnMyCarHouse, ReturnRank,
  /// ReturnShop.
  /// </summary>
  public UIButton[] m_ButtonGroup;
  public UILabel m_HaveGold;

  /// <summary>
  /// Guards ShowModeResult so the panel is built only on its first call.
  /// </summary>
  private bool m_FirstInit = true;

  public void ShowModeResult()
  {
    if (m_FirstInit)
    {
      m_FirstInit = false;
      InitModeResult();
    }
  }

  private void InitModeResult()
  {
    SetTitleLabel();
    SetButton();

    if (CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack)
    {
      m_ScoreList.InitScoreList(CRSystem.instance.playLevel);
    }
    else
    {
      NGUITools.SetActive(m_TimeAttackScore.gameObject, true);
      m_TimeAttackScore.InitScore();
    }
  }

  /// <summary>
  /// Any other play level keeps the label's current text.
  /// </summary>
  private void SetTitleLabel()
  {
    if (CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal)
    {
      m_TitleName.text = Localization.instance.Get("DriveModeState");
    }
    else if (CRSystem.instance.playLevel == CRSystem.ePlayLevel.Boss)
    {
      m_TitleName.text = Localization.instance.Get("BossModeState");
    }
    else if (CRSystem.instance.playLevel == CRSystem.ePlayLevel.TimeAttack)
    {
      m_TitleName.text = Localization.instance.Get("TimeAttack");
    }
  }

  private void SetHaveGold()
  {
    m_HaveGold.text = PlayerDataBase.instance.goldAmount.ToString();
  }

  private void SetButton()
  {
    // Every button is hidden first so only the set chosen below stays visible.
    for (int _count = 0; _count < m_ButtonGroup.Length; _count++)
    {
      NGUITools.SetActive(m_ButtonGroup[_count].gameObject, false);
    }

    // Set Canvas
    if (m_ResultManager.m_IsEnableHurdleMode &&
      CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack)
    {
      NGUITools.SetActive(m_ButtonGroup[(int)eButton.OkButton].gameObject, true);
    }
    else
    {
      NGUITools.SetActive(m_ButtonGroup[(int)eButton.ReturnMyCarHouse].gameObject, true);
      NGUITools.SetActive(m_ButtonGroup[(int)eButton.ReturnRank].gameObject, true);
      NGUITools.SetActive(m_ButtonGroup[(int)eButton.ReturnShop].gameObject, true);
      SetHaveGold();
    }
  }

  private void OnOk()
  {
    m_ResultManager.ChangeViewResult(ResultManager.eResultState.TotalResult);
  }

  private void OnReturnShop(GameObject sender)
  {
    ReturnLobby(sender, CRSystem.eLobbyTabPage.ShopPage);
  }

  private void OnReturnRanking(GameObject sender)
  {
    ReturnLobby(sender, CRSystem.eLobbyTabPage.RankPage);
  }

  private void OnReturnMyCarHouse(GameObject sender)
  {
    ReturnLobby(sender, CRSystem.eLobbyTabPage.MyCarHousePage);
  }

  protected void ReturnLobby(GameObject sender, CRSystem.eLobbyTabPage eLobbyTabPageType)
  {
    GameObject popup = GameObject.FindGameObjectWithTag("Popup");
    FadeEffect.Shot(popup, Color.black, 0f, 1f, 1f, false);
    Player.instance.Clear();
    CRSystem.instance.lobbyTabPage = eLobbyTabPageType;

    UIButton senderButton = sender.GetComponent<UIButton>();
    // Time scale is restored and the pressed button disabled only when the sender carries a
    // UIButton, which keeps it from being pressed again during the fade.
    if (senderButton != null)
    {
      Time.timeScale = 1;
      senderButton.isEnabled = false;
    }

    // An attached random driver is cleared and the driver goes back to the player's main driver.
    if (DriverDataBase.inst.randomDriverdata.isHave &&
      DriverDataBase.inst.randomDriverdata.isAttached)
    {
      DriverDataBase.inst.randomDriverdata.Clear();
      int _eRandomDriverdata = CRSystem.instance.GetMainDriverEquipClientIndex();
      Player.instance.driverNo = _eRandomDriverdata;
    }

    System.GC.Collect();

    Application.LoadLevel("Lobby");
  }
}
