/*
 * Builds the mode's score units under a UIGrid and then decides whether the run is a new record. A
 * record hides the button panel and hands it to the new-record display, which turns it back on
 * when its animation ends. Otherwise the buttons are shown at once and this object's sound plays.
 */
using UnityEngine;

public class ModeScoreList : MonoBehaviour
{
  public GameObject m_ScoreUnit;
  public ScoreUnit.eScoreType[] m_DriveModeUnitScoreType;
  public ScoreUnit.eScoreType[] m_BossModeUnitScoreType;
  public ScoreUnit.eScoreType[] m_TimeAttackModeUnitScoreType;
  public NewRecordControl m_NewRecord;

  public GameObject m_ButtonPanel;

  private CRSystem.ePlayLevel m_Mode;
  private int m_ModeUnitNum;

  public void InitScoreList(CRSystem.ePlayLevel _Mode)
  {
    m_Mode = _Mode;

    SetScoreUnit();
    GetComponent<UIGrid>().Reposition();
    IsRecordScore();
  }

  /// <summary>
  /// Only Normal and Boss set a unit count; any other mode keeps the previous count, zero by
  /// default.
  /// </summary>
  private void SetScoreUnit()
  {
    if (m_Mode == CRSystem.ePlayLevel.Normal)
    {
      m_ModeUnitNum = m_DriveModeUnitScoreType.Length;
    }
    else if (m_Mode == CRSystem.ePlayLevel.Boss)
    {
      m_ModeUnitNum = m_BossModeUnitScoreType.Length;
    }

    CreateScoreUnit();
  }

  //! 해당 모드의 점수 유닛을 생성.
  private void CreateScoreUnit()
  {
    for (int _count = 0; _count < m_ModeUnitNum; _count++)
    {
      GameObject _scoreUnit = Instantiate(m_ScoreUnit) as GameObject;
      // Each unit is parented here and reset to zero position and unit scale so the grid's
      // Reposition call lays them out.
      _scoreUnit.transform.parent = transform;
      _scoreUnit.transform.localPosition = Vector3.zero;
      _scoreUnit.transform.localScale = Vector3.one;

      ScoreUnit unit = _scoreUnit.GetComponent<ScoreUnit>();

      if (m_Mode == CRSystem.ePlayLevel.Normal)
      {
        unit.SetScoreUnit(m_DriveModeUnitScoreType[_count]);
      }
      else if (m_Mode == CRSystem.ePlayLevel.Boss)
      {
        unit.SetScoreUnit(m_BossModeUnitScoreType[_count]);
      }
    }
  }

  //! 신기록 인가?
  private void IsRecordScore()
  {
    // With no saved entry the saved score is 0, so any score of 0 or more counts as a record; a
    // tie with the saved score counts too.
    int savedScore = (CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel) != null) ? CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel).score : 0;
    int myScore = Player.instance.totalResultScore;

    if (myScore >= savedScore)
    {
      SetActiveButton(false);
      NGUITools.SetActive(m_NewRecord.gameObject, true);
      m_NewRecord.ShowNewRecord(ResultManager.eResultState.ModeResult, m_ButtonPanel);
    }
    else
    {
      SetActiveButton(true);
      audio.Play();
    }
  }

  //! 버튼의 활성화, 비활성화 설정.
  private void SetActiveButton(bool _flag)
  {
    NGUITools.SetActive(m_ButtonPanel, _flag);
  }

}
