/*
 * Fills the time-attack result panel with the chacha counts, the current and best times, the grade
 * and the prize. It then shows either the new-record display or the grade panel with the buttons.
 * Times follow the rule that lower is better and 0 means no time. Everything after the current
 * time is set only when GetMyRank returns an entry.
 */
using UnityEngine;

public class TimeAttackScore : MonoBehaviour
{
    /// <summary>
    /// Positions match gradeObjs, which needs MAXCOUNT (6) entries.
    /// </summary>
    private enum eGrade
    {
        F,
        C,
        B,
        A,
        S,
        SS,
        MAXCOUNT,
    }

    public GameObject[] gradeObjs;

    public NewRecordControl m_NewRecord;

    public GameObject m_ButtonPanel;

    public GameObject gradePanel;

    public UILabel chachaCount;

    public UILabel chachaCombo;

    public UILabel currentTime;

    public UILabel bestTime;

    public UILabel prizeLabel;

    public void InitScore()
    {
        chachaCount.text = string.Format(Localization.instance.Get("CountText"), Player.instance.chaCount);
        chachaCombo.text = string.Format(Localization.instance.Get("CountText"), Player.instance.maxChaCombo);

        currentTime.text = TimeAttackRankingDataBase.instance.GetTimeToString(Player.instance.totalResultScore);
        CRSystem.RankData myRank = TimeAttackRankingDataBase.instance.GetMyRank();

        if (myRank != null)
        {
            int num = myRank.score;
            // The best time is the run when no time was stored, or when the run is nonzero and
            // faster. Stored 65000 and run 62000 shows 62000; a run of 0 keeps the stored time.
            if (myRank.score == 0 || (Player.instance.totalResultScore != 0 && myRank.score > Player.instance.totalResultScore))
            {
                num = Player.instance.totalResultScore;
            }

            bestTime.text = TimeAttackRankingDataBase.instance.GetTimeToString(num);

            CalcGrade();

            // Passes the stored score from before this run, not the best time just shown.
            IsRecordScore(myRank.score);
        }
    }

    /// <summary>
    /// Hides all grade objects first, so a grade string outside the six cases shows none. The prize
    /// comes back through the out parameter.
    /// </summary>
    private void CalcGrade()
    {
        int prize = 0;
        string grade = TimeAttackRankingDataBase.instance.GetGradeToTime(Player.instance.totalResultScore, out prize);
        prizeLabel.text = prize.ToString();
        for (int i = 0; i < (int)eGrade.MAXCOUNT; i++)
        {
            NGUITools.SetActive(gradeObjs[i], false);
        }

        switch (grade)
        {
            case "F":
                NGUITools.SetActive(gradeObjs[(int)eGrade.F], true);
                break;
            case "C":
                NGUITools.SetActive(gradeObjs[(int)eGrade.C], true);
                break;
            case "B":
                NGUITools.SetActive(gradeObjs[(int)eGrade.B], true);
                break;
            case "A":
                NGUITools.SetActive(gradeObjs[(int)eGrade.A], true);
                break;
            case "S":
                NGUITools.SetActive(gradeObjs[(int)eGrade.S], true);
                break;
            case "SS":
                NGUITools.SetActive(gradeObjs[(int)eGrade.SS], true);
                break;
        }
    }

    /// <summary>
    /// A nonzero run beats a stored 0 or a slower time. Stored 0 with run 60000 shows the new
    /// record, while a run of 0 shows the grade panel. On a new record the buttons are hidden and
    /// handed to NewRecordControl, and the grade panel is not activated here.
    /// </summary>
    private void IsRecordScore(int score)
    {
        int num = score;
        int num2 = Player.instance.totalResultScore;
        if (num2 > 0)
        {
            if (num == 0 || num2 < num)
            {
                SetActiveButton(false);

                NGUITools.SetActive(m_NewRecord.gameObject, true);
                m_NewRecord.ShowNewRecord(ResultManager.eResultState.ModeResult, m_ButtonPanel);
                return;
            }
        }

        NGUITools.SetActive(gradePanel, true);
        SetActiveButton(true);
    }

    private void SetActiveButton(bool _flag)
    {
        NGUITools.SetActive(m_ButtonPanel, _flag);
    }
}
