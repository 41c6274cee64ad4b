/*
 * Drives the result screen by showing one of four content panels and keeping the stored rank
 * record in step with the finished run. ChangeViewResult stores the new state and toggles each
 * panel through a SetVisible helper that indexes m_Objects. It then calls ArrangeScore, which
 * compares Player's totalResultScore with the stored best for the current play level and may
 * overwrite it. InitResult shows m_FirstViewResult and only then calls Player.Clear, so the first
 * panel and the first ArrangeScore read the run's results before that call.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour
{
    /// <summary>
    /// Screen states accepted by ChangeViewResult. Max matches none of its branches, so passing it
    /// leaves every panel as it was, but ArrangeScore still runs.
    /// </summary>
    public enum eResultState
    {
        ModeResult = 0x0,
        TotalResult = 0x1,
        ChangeRank = 0x2,
        Boast = 0x3,
        Max = 0x4
    }

    /// <summary>
    /// The values match the literal indices the SetVisible helpers use into m_Objects: 0
    /// background, 1 boast, 2 change rank, 3 mode result, 4 total result.
    /// </summary>
    public enum eObjType
    {
        BackgroundPanel = 0x0,
        Boast = 0x1,
        ChangeRank = 0x2,
        ModeResult = 0x3,
        TotalResult = 0x4,
        Max = 0x5
    }

    /// <summary>
    /// Assigned before any panel is toggled, so the background title and ArrangeScore both see the
    /// new state.
    /// </summary>
    public ResultManager.eResultState m_CurrentViewResult;

    public bool m_IsEnableHurdleMode;

    /// <summary>
    /// The view InitResult opens with.
    /// </summary>
    public ResultManager.eResultState m_FirstViewResult = ResultManager.eResultState.ModeResult;

    /// <summary>
    /// Needs at least five entries, ordered as eObjType; each helper reads a fixed index.
    /// </summary>
    public GameObject[] m_Objects;

    /// <summary>
    /// Set to true as the last step of InitResult.
    /// </summary>
    public bool m_IsStartResult;

    /// <summary>
    /// Passes m_CurrentViewResult to the title, so it must already hold the new state when this is
    /// called.
    /// </summary>
    private void SetVisibleBackgroundPanel(bool _view)
    {
        if (_view)
        {
            NGUITools.SetActive(this.m_Objects[0], true);
            this.m_Objects[0].GetComponent<BackgroundControl>().SetTopTitleName(this.m_CurrentViewResult);
        }
        else
        {
            NGUITools.SetActive(this.m_Objects[0], false);
        }
    }

    private void SetVisibleBoast(bool _view)
    {
        if (_view)
        {
            NGUITools.SetActive(this.m_Objects[1], true);
            BoastControl component = this.m_Objects[1].GetComponent<BoastControl>();
            // The back reference is set before InitBoast so the boast panel can reach this manager
            // as soon as it starts.
            component.m_ResultManager = this;
            component.InitBoast();
        }
        else
        {
            NGUITools.SetActive(this.m_Objects[1], false);
        }
    }

    private void SetVisibleChangeRank(bool _view)
    {
        if (_view)
        {
            NGUITools.SetActive(this.m_Objects[2], true);
            ChangeRankControl component = this.m_Objects[2].GetComponent<ChangeRankControl>();
            component.ShowChangeRank();
        }
        else
        {
            NGUITools.SetActive(this.m_Objects[2], false);
        }
    }

    private void SetVisibleModeResult(bool _view)
    {
        if (_view)
        {
            NGUITools.SetActive(this.m_Objects[3], true);
            ModeResult component = this.m_Objects[3].GetComponent<ModeResult>();
            // Same as the boast panel: the reference is assigned before ShowModeResult runs.
            component.m_ResultManager = this;
            component.ShowModeResult();
        }
        else
        {
            NGUITools.SetActive(this.m_Objects[3], false);
        }
    }

    private void SetVisibleTotalResult(bool _view)
    {
        if (_view)
        {
            NGUITools.SetActive(this.m_Objects[4], true);
            TotalResult component = this.m_Objects[4].GetComponent<TotalResult>();
            component.ShowTotalResult();
        }
        else
        {
            NGUITools.SetActive(this.m_Objects[4], false);
        }
    }

    /// <summary>
    /// Decides whether the run beats the stored best and, in some views, writes it into the rank
    /// entry. In TimeAttack the score is a time, so lower wins and a stored 0 means no time yet:
    /// stored 72000 and run 70000 sets the flag, while a run of 0 sets nothing. Other levels use
    /// higher-or-equal, so stored 5000 and run 5000 counts as a new record, and a missing entry
    /// (treated as 0) accepts any non-negative run.
    /// </summary>
    private void ArrangeScore()
    {
        // The car data is used only to copy the car's index and class into the rank entry.
        CarDynamicData carDataByName = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.recentCarName);
        int score;
        // A missing rank entry for the level is treated as a stored score of 0.
        if (CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel) != null)
        {
            score = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel).score;
        }
        else
        {
            score = 0;
        }

        int playerScore = Player.instance.totalResultScore;
        if (CRSystem.instance.playLevel == CRSystem.ePlayLevel.TimeAttack)
        {
            if (playerScore > 0)
            {
                if (score == 0 || playerScore < score)
                {
                    // The flag is set in any view, but the rank entry is written only while the
                    // mode result is showing.
                    CRSystem.instance.isRecordUpdate = true;
                    if (this.m_CurrentViewResult == ResultManager.eResultState.ModeResult)
                    {
                        CRSystem.RankData rankData = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel);
                        if (rankData != null)
                        {
                            rankData.carNo = carDataByName.index;
                            rankData.carClass = carDataByName.userCarClassType;
                            rankData.score = Player.instance.totalResultScore;
                        }
                    }
                }
            }
        }
        else if (playerScore >= score)
        {
            // Reached for every non-TimeAttack level when the run is at least the stored score.
            CRSystem.instance.isRecordUpdate = true;
            if (this.m_CurrentViewResult == ResultManager.eResultState.ModeResult)
            {
                CRSystem.RankData rankData2 = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel);
                if (rankData2 != null)
                {
                    rankData2.carNo = carDataByName.index;
                    rankData2.carClass = carDataByName.userCarClassType;
                    rankData2.score = Player.instance.totalResultScore;
                    // The ranking is re-sorted only when a rank entry exists to update.
                    CRSystem.instance.CreateRank(CRSystem.instance.playLevel);
                }
            }
            else if (this.m_CurrentViewResult == ResultManager.eResultState.TotalResult)
            {
                // The totals take the new score, but the order stays as before until the rank
                // change has compared with it and re-sorts.
                CRSystem.instance.UpdateTotalData();
            }
        }
    }

    /// <summary>
    /// Prepares and opens the result screen. Call order matters: ChangeViewResult runs the first
    /// panel's Show method and ArrangeScore before Player.Clear.
    /// </summary>
    public void InitResult()
    {
        base.transform.localPosition = Vector3.zero;
        this.m_IsEnableHurdleMode = Glocalization.instance.spec.enableHurdleMode;
        this.ChangeViewResult(this.m_FirstViewResult);
        Player.instance.Clear();
        Input.multiTouchEnabled = false;
        this.m_IsStartResult = true;
    }

    /// <summary>
    /// Deactivates every direct child of this transform, not only the entries in m_Objects.
    /// m_CurrentViewResult is left unchanged.
    /// </summary>
    public void HideResult()
    {
        for (int i = 0; i < base.transform.GetChildCount(); i++)
        {
            NGUITools.SetActive(base.transform.GetChild(i).gameObject, false);
        }
    }

    /// <summary>
    /// Each handled state shows exactly one content panel. The background shows only with
    /// ModeResult and TotalResult, while ChangeRank and Boast show without it.
    /// </summary>
    public void ChangeViewResult(ResultManager.eResultState _resultType)
    {
        this.m_CurrentViewResult = _resultType;
        if (_resultType == ResultManager.eResultState.ModeResult)
        {
            this.SetVisibleBackgroundPanel(true);
            this.SetVisibleBoast(false);
            this.SetVisibleChangeRank(false);
            this.SetVisibleModeResult(true);
            this.SetVisibleTotalResult(false);
        }
        else if (_resultType == ResultManager.eResultState.TotalResult)
        {
            this.SetVisibleBackgroundPanel(true);
            this.SetVisibleBoast(false);
            this.SetVisibleChangeRank(false);
            this.SetVisibleModeResult(false);
            this.SetVisibleTotalResult(true);
        }
        else if (_resultType == ResultManager.eResultState.ChangeRank)
        {
            this.SetVisibleBackgroundPanel(false);
            this.SetVisibleBoast(false);
            this.SetVisibleChangeRank(true);
            this.SetVisibleModeResult(false);
            this.SetVisibleTotalResult(false);
        }
        else if (_resultType == ResultManager.eResultState.Boast)
        {
            this.SetVisibleBackgroundPanel(false);
            this.SetVisibleBoast(true);
            this.SetVisibleChangeRank(false);
            this.SetVisibleModeResult(false);
            this.SetVisibleTotalResult(false);
        }
        // Runs after the panels' Show calls, so a panel that reads the stored record there sees
        // the value from before this run. It runs again on every state change, including a switch
        // to the same state.
        this.ArrangeScore();
    }
}
