/*
 * Plays the new-record display once: it shows the score as numeric sprites, animates the title,
 * spawns fireworks until the animation ends, then may switch to the change-rank view before
 * turning the caller's button panel back on. ShowNewRecord must come first, since it stores the
 * state and panel that later steps read. EndAnimation clears m_FirstInit, which stops the Update
 * effects and any later ShowNewRecord.
 */
using UnityEngine;
using System.Collections;

public class NewRecordControl : MonoBehaviour
{
  public UILabel m_NewRecordName;
  public SortNumericSprite m_NumericGroup;
  public GameObject m_FireworksParticleS;
  public GameObject m_FireworksParticleB;
  public ResultManager m_ResultManager;

  public Transform m_AnchorTopPositon;

  public GameObject gradePanel;

  private ResultManager.eResultState m_CurrentState;
  private GameObject m_CurrentResultButtonPanel;

  // For EffectControl.
  private float m_DelayTime;
  private float m_ElapsedTime;

  // For Init.
  private bool m_FirstInit = true;

  public void ShowNewRecord(ResultManager.eResultState _State, GameObject _buttonPanel)
  {
    if (!m_FirstInit) return;
    m_CurrentResultButtonPanel = _buttonPanel;
    m_CurrentState = _State;

    if (CRSystem.instance.playLevel == CRSystem.ePlayLevel.TimeAttack)
    {
      m_NewRecordName.transform.localPosition = new Vector3(480, 100, 0);
      m_NumericGroup.transform.localPosition = new Vector3(465, 0, 0);
    }
    InitNewRecord();
  }

  private void InitNewRecord()
  {
    m_DelayTime = 0.0f;
    m_ElapsedTime = 0.0f;

    SetNumericGroup();
    StartAnimation();
    audio.Play();
  }

  // Set Numeric Group Score.
  private void SetNumericGroup()
  {
    // A total result shows the converted total score; a mode result shows the raw run score, or a
    // time in time attack.
    if (m_CurrentState == ResultManager.eResultState.TotalResult)
    {
      m_NumericGroup.SetNumericSprite(CRSystem.instance.GetMyScore(Player.instance.totalResultScore));
    }
    else if (m_CurrentState == ResultManager.eResultState.ModeResult)
    {
      if (CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack)
      {
        m_NumericGroup.SetNumericSprite(Player.instance.totalResultScore);
      }
      else
      {
        m_NumericGroup.SetDateTimeSprite(Player.instance.totalResultScore);
      }
    }
  }

  /*
   *  Start Animation.
   * */

  private void StartAnimation()
  {
    if (CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack)
    {
      StartCoroutine(Animation());
    }
    else
    {
      StartCoroutine(AnimationToTimeAttack());
    }
  }

  //! NewRecord의 애니메이션 효과.
  private IEnumerator Animation()
  {
    // Scale Up.
    TweenScale.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(80.0f, 80.0f, 1.0f));

    // After the 0.2 s scale-up the title holds for one second; then the numbers hide while the
    // title shrinks to 25 and slides to 86 below the top anchor, and one second later the display
    // ends.
    yield return new WaitForSeconds(1.0f);

    NGUITools.SetActive(m_NumericGroup.gameObject, false);
    TweenScale.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(25.0f, 25.0f, 1.0f));
    TweenPosition.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(220.0f, m_AnchorTopPositon.localPosition.y - 86, 0));

    yield return new WaitForSeconds(1.0f);

    EndAnimation();
  }

  /// <summary>
  /// Same timeline as Animation, except the title first grows only to 50.
  /// </summary>
  private IEnumerator AnimationToTimeAttack()
  {
    // Scale Up.
    TweenScale.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(50.0f, 50.0f, 1.0f));

    yield return new WaitForSeconds(1.0f);

    NGUITools.SetActive(m_NumericGroup.gameObject, false);
    TweenScale.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(25.0f, 25.0f, 1.0f));
    TweenPosition.Begin(m_NewRecordName.gameObject, 0.2f, new Vector3(220.0f, m_AnchorTopPositon.localPosition.y - 86, 0));

    yield return new WaitForSeconds(1.0f);

    EndAnimation();
  }
  // End Animation.
  private void EndAnimation()
  {
    m_FirstInit = false;
    collider.enabled = false;

    // In hurdle mode outside time attack the rank check runs only for a total result; otherwise it
    // runs only for a mode result. The button panel comes back in every case.
    if (m_ResultManager.m_IsEnableHurdleMode &&
      CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack)
    {
      if (m_CurrentState == ResultManager.eResultState.TotalResult)
        CheckChangeRank();
    }
    else if (m_CurrentState == ResultManager.eResultState.ModeResult)
    {
      CheckChangeRank();
    }
    NGUITools.SetActive(m_CurrentResultButtonPanel, true);
  }

  // Update.
  private void Update()
  {
    if (!m_FirstInit) return;
    StartEffect();
  }

  // Routine For Effect.
  private void StartEffect()
  {
    m_ElapsedTime += Time.deltaTime;

    if (m_ElapsedTime >= m_DelayTime)
    {
      // Uses the big fireworks prefab when the call returns 1 and the small one otherwise, placed
      // within ±640 by ±360 of this object at z -10.
      bool _switchEffect = CustomRandom.Range(0, 2) == 1;

      GameObject _effect = (_switchEffect) ? m_FireworksParticleB : m_FireworksParticleS;

      GameObject _prefeb = Instantiate(_effect) as GameObject;
      GOStatic.SetParent(_prefeb, gameObject);
      _prefeb.transform.localPosition = new Vector3(CustomRandom.Range(-640.0f, 640.0f), CustomRandom.Range(-360.0f, 360.0f), -10.0f);

      // Random Size And EMission.
      if (_switchEffect)
      {
        // Max size shifts ten times as far as min size: a value of 0.004 raises min by 0.004 and
        // max by 0.04.
        float randomValue = CustomRandom.Range(-0.01f, 0.01f);
        _prefeb.particleEmitter.minSize += randomValue;
        _prefeb.particleEmitter.maxSize += randomValue * 10;
      }
      else
      {
        float randomValue = CustomRandom.Range(-0.005f, 0.005f);
        _prefeb.particleEmitter.minSize += randomValue;
        _prefeb.particleEmitter.maxSize += randomValue * 10;
      }

      m_ElapsedTime = 0.0f;
      m_DelayTime = CustomRandom.Range(0.2f, 0.5f);
    }
  }

  public void CheckChangeRank()
  {
    CRSystem.RankData MyRank = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel);

    // Outside time attack a rank change needs a run score of at least the mode's saved score and a
    // compared total entry with a smaller rank number than the player's total rank; in time attack
    // any compared entry triggers it, and the grade panel is shown either way.
    if (CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack)
    {
      if (MyRank.score <= Player.instance.totalResultScore)
      {
        CRSystem.RankData MyTotalRank = CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total);
        int TotalScore = CRSystem.instance.GetMyScore(Player.instance.totalResultScore);
        CRSystem.RankData TargetRank = CRSystem.instance.GetCompareRank(CRSystem.eRankType.Total, TotalScore);

        if (TargetRank != null && TargetRank.rank < MyTotalRank.rank)
        {
          m_ResultManager.ChangeViewResult(ResultManager.eResultState.ChangeRank);
        }
      }
    }
    else
    {
      CRSystem.RankData TargetRank = TimeAttackRankingDataBase.instance.GetCompareRank(Player.instance.totalResultScore);

      if (TargetRank != null)
      {
        m_ResultManager.ChangeViewResult(ResultManager.eResultState.ChangeRank);
      }
      NGUITools.SetActive(gradePanel, true);
    }
  }
}
