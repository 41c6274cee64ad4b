/*
 * Builds the total-result score rows, lays them out, then decides between the new-record display
 * and the buttons. Each type in m_TotalScoreUnitType becomes one ScoreUnit copy, in array order.
 * IsRecordScore compares the run with the stored rank score.
 */
using System;
using UnityEngine;

public class TotalScoreList : MonoBehaviour
{
    public GameObject m_ScoreUnit;

    public ScoreUnit.eScoreType[] m_TotalScoreUnitType;

    public NewRecordControl m_NewRecord;

    public GameObject m_ButtonPanel;

    public void InitTotalScoreList()
    {
        this.CreateTotalScoreUnit();
        this.GetComponent<UIGrid>().Reposition();
        this.IsRecordScore();
    }

    private void CreateTotalScoreUnit()
    {
        for (int i = 0; i < this.m_TotalScoreUnitType.Length; i++)
        {
            // Each copy is parented here at zero position and unit scale so that
            // UIGrid.Reposition, called after all rows exist, places them.
            GameObject gameObject = UnityEngine.Object.Instantiate(this.m_ScoreUnit) as GameObject;
            gameObject.transform.parent = base.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            ScoreUnit component = gameObject.GetComponent<ScoreUnit>();
            component.SetScoreUnit(this.m_TotalScoreUnitType[i]);
        }
    }

    /// <summary>
    /// Uses higher-or-equal: stored 8000 and run 8000 is a new record, and a missing entry counts
    /// as 0. ResultManager runs ArrangeScore only after this panel's Show call, so the score read
    /// here is the stored value from before this run.
    /// </summary>
    private void IsRecordScore()
    {
        int score;
        if (CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel) != null)
        {
            score = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel).score;
        }
        else
        {
            score = 0;
        }

        int num = score;
        int num2 = Player.instance.totalResultScore;
        if (num2 >= num)
        {
            this.SetActiveButton(false);
            NGUITools.SetActive(this.m_NewRecord.gameObject, true);
            this.m_NewRecord.ShowNewRecord(ResultManager.eResultState.TotalResult, this.m_ButtonPanel);
        }
        else
        {
            this.SetActiveButton(true);
            // The sound plays only when no new record is shown, using the AudioSource on this
            // object.
            base.audio.Play();
        }
    }

    private void SetActiveButton(bool _flag)
    {
        NGUITools.SetActive(this.m_ButtonPanel, _flag);
    }
}
