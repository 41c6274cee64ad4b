/*
 * Fills and plays the change-rank panel once, showing the player beside the ranking entry the new
 * score is compared against, then offers the next result view. Outside time attack the comparison
 * uses the total ranking and the converted total score; in time attack it uses the time-attack
 * database and formatted times. OK goes to the total result in hurdle mode and to the mode result
 * otherwise.
 */
using UnityEngine;

public class ChangeRankControl : MonoBehaviour
{
  public ResultManager m_ResultManager;

  public ChangeRankUnit m_MyRank;
  public ChangeRankUnit m_OtherRank;
  public GameObject m_AnchorCenter;

  /// <summary>
  /// Cleared after the first show, so later calls neither refill the units nor replay the animation
  /// and sound.
  /// </summary>
  private bool m_FirstInit = true;

  public void ShowChangeRank()
  {
    if (!m_FirstInit) return;

    SetChangeRankUnit();

    m_AnchorCenter.animation.Play();
    audio.Play();

    m_FirstInit = false;
  }

  private void SetChangeRankUnit()
  {
    CRSystem.RankData myRank = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel);
    CRSystem.RankData myTotalRank = CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total);
    int totalScore = CRSystem.instance.GetMyScore(Player.instance.totalResultScore);

    CRSystem.RankData targetRank;

    if (CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack)
    {    // CHANGERANK 보일때 내용 세팅할때 필요한거
      targetRank = CRSystem.instance.GetCompareRank(CRSystem.eRankType.Total, totalScore);

      m_MyRank.score.text = totalScore.ToString();
      m_MyRank.rank.text = myTotalRank.rank.ToString();

      m_OtherRank.score.text = targetRank.score.ToString();

      CRSystem.instance.m_compareRank = targetRank.rank;

      m_MyRank.scoreSubject.alpha = 1f;
      m_OtherRank.scoreSubject.alpha = 1f;
    }
    else
    {
      targetRank = TimeAttackRankingDataBase.instance.GetCompareRank(Player.instance.totalResultScore);
      m_MyRank.score.text = TimeAttackRankingDataBase.instance.GetTimeToString(Player.instance.totalResultScore);
      m_MyRank.rank.text = myRank.rank.ToString();
      m_OtherRank.score.text = TimeAttackRankingDataBase.instance.GetTimeToString(targetRank.score);

      // Time attack hides the score captions on both units.
      m_MyRank.scoreSubject.alpha = 0f;
      m_OtherRank.scoreSubject.alpha = 0f;
    }

    CarDynamicData _myCarData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.recentCarName);

    // The player's nickname, grade and image come from the played mode's entry in every mode; only
    // the rank label above depends on the mode.
    m_MyRank.nickName.text = myRank.nickname.ToString();
    m_MyRank.SetCarIcon(_myCarData, _myCarData.userCarClassType);
    m_MyRank.SetGrade(myRank.grade);
    m_MyRank.LoadProfileImage(myRank.imageUrl);

    m_OtherRank.nickName.text = targetRank.nickname.ToString();
    m_OtherRank.rank.text = targetRank.rank.ToString();
    CarDynamicData _otherCarData = CarInfoManager.instance.GetCarDataByIndex(targetRank.carNo);
    m_OtherRank.SetCarIcon(_otherCarData, targetRank.carClass);
    m_OtherRank.SetGrade(targetRank.grade);
    m_OtherRank.LoadProfileImage(targetRank.imageUrl);

    // Sorting runs after the labels are filled, so they show the ranks held before the new score
    // is sorted in.
    if (CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack)
    {
      CRSystem.instance.SortRankAll();
    }
    else
    {
      TimeAttackRankingDataBase.instance.SortRank();
    }
  }

  private void OnOk()
  {
    if (m_ResultManager.m_IsEnableHurdleMode &&
      CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack)
    {
      m_ResultManager.ChangeViewResult(ResultManager.eResultState.TotalResult);
    }
    else
    {
      m_ResultManager.ChangeViewResult(ResultManager.eResultState.ModeResult);
    }
  }

  private void OnViewBoast()
  {
    m_ResultManager.ChangeViewResult(ResultManager.eResultState.Boast);
  }
}
