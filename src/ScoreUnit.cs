/*
 * Fills one score row of the result screen. SetScoreUnit hides every sprite and label, then
 * dispatches on eScoreType to a setter. The setter writes localized text into fixed label slots
 * through SetScoreName, SetCenterValue and SetRightValue and reveals the icons it needs. Because
 * everything is hidden first, calling SetScoreUnit again with another type shows only the new
 * type's slots. Values come from Player, CRSystem and the rank databases at the moment of the
 * call.
 */
using UnityEngine;

public class ScoreUnit : MonoBehaviour
{
    /// <summary>
    /// Ordered as eSpriteType: 0 back bar, 1 bar icon, 2 bonus icon, 3 money icon.
    /// </summary>
    public UISprite[] m_UnitSprite;

    /// <summary>
    /// Ordered as eLabelType; needs six entries because indices up to 5 are used.
    /// </summary>
    public UILabel[] m_UnitLabel;

    /// <summary>
    /// Used for multipliers and secondary score values.
    /// </summary>
    public Color m_OrangeColor;

    private ScoreUnit.eScoreType m_UnitScoreType;

    private void SetAllHide()
    {
        for (int i = 0; i < this.m_UnitSprite.Length; i++)
        {
            NGUITools.SetActive(this.m_UnitSprite[i].gameObject, false);
        }
        for (int j = 0; j < this.m_UnitLabel.Length; j++)
        {
            NGUITools.SetActive(this.m_UnitLabel[j].gameObject, false);
        }
    }

    /// <summary>
    /// Max, or any value not listed, leaves the row fully hidden.
    /// </summary>
    public void SetScoreUnit(ScoreUnit.eScoreType _ScoreType)
    {
        this.m_UnitScoreType = _ScoreType;
        this.SetAllHide();
        if (this.m_UnitScoreType == ScoreUnit.eScoreType.Coin)
        {
            this.SetCoinUnit();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.RecordDistance)
        {
            this.SetRecordDistanceUnit();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.RaceScore)
        {
            this.SetRaceScoreUnit();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.ChaChaBonus)
        {
            this.SetChaChaBonusUnit();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.RivalScore)
        {
            this.SetRivalScoreUnit();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.DriveResultScore)
        {
            this.SetDriveResultScoreUnit();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.BossResultScore)
        {
            this.SetBossResultScoreUnit();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.ComboScore)
        {
            this.SetComboScoreUnit();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.BestTotalScore)
        {
            this.SetBestTotalScoreUnit();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.CurrentTotalScore)
        {
            this.SetCurrentTotalScoreUnit();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.PlayTime)
        {
            this.SetPlayTime();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.MaxChaChaCombo)
        {
            this.SetMaxChaChaCombo();
        }
        else if (this.m_UnitScoreType == ScoreUnit.eScoreType.BossScroe)
        {
            this.SetBossScore();
        }
    }

    private void SetCoinUnit()
    {
        this.SetScoreName("GetCoin", Color.white);
        this.SetRightValue(Player.instance.coin.ToString(), Color.white);
        // Reveals the money icon (slot 3).
        NGUITools.SetActive(this.m_UnitSprite[3].gameObject, true);
    }

    private void SetRecordDistanceUnit()
    {
        this.SetScoreName("RecordDistance", Color.white);
        // Distance is doubled, then truncated toward zero: moveDistance 123.7 → 247.4 → "247" M.
        float num = Player.instance.moveDistance * 2f;
        this.SetRightValue(((int)num).ToString(), Color.white, "M", Color.white);
    }

    private void SetRaceScoreUnit()
    {
        this.SetScoreName("RaceScore", Color.white);
        // Jewel score is subtracted out, so driveScore 12000 with jewelScore 2000 shows 10000. The
        // ComboScore row shows the jewel part on its own.
        int num = Player.instance.driveScore - Player.instance.jewelScore;
        Localization localization = Localization.instance;
        this.SetRightValue(num.ToString(), Color.white, localization.Get("NumScore"), Color.white);
        // Adds the character bonus line only when the bonus is nonzero.
        this.CheckCharacterPoint(Player.instance.bonusTotalScore);
    }

    private void SetChaChaBonusUnit()
    {
        this.SetScoreName("ChaChaBonus", Color.yellow);
        int count = Player.instance.chaCount;
        Localization localization = Localization.instance;
        this.SetCenterValue(count.ToString(), Color.yellow, localization.Get("Count"), Color.yellow);
        // The right side is fixed text; it is not computed from the count.
        this.SetRightValue("X 1000", this.m_OrangeColor, localization.Get("NumScore"), this.m_OrangeColor);
        NGUITools.SetActive(this.m_UnitSprite[2].gameObject, true);
    }

    private void SetRivalScoreUnit()
    {
        this.SetScoreName("RivalScore", Color.yellow);
        int rivalSuccess = Player.instance.rivalWinCount;
        Localization localization = Localization.instance;
        this.SetCenterValue(rivalSuccess.ToString(), Color.yellow, localization.Get("RivalCount"), Color.yellow);
        this.SetRightValue("X" + CarCalculation.GetRivalScoreRate().ToString(), this.m_OrangeColor, localization.Get("NumScore"), this.m_OrangeColor);
    }

    private void SetDriveResultScoreUnit()
    {
        this.SetScoreName("DriveModeState", Color.yellow);
        int num = Player.instance.totalResultScore;
        Localization localization = Localization.instance;
        this.SetRightValue(num.ToString(), Color.yellow, localization.Get("NumScore"), Color.yellow);
        // Shows the back bar and its icon; the boss, best-total and current-total rows do the
        // same.
        NGUITools.SetActive(this.m_UnitSprite[0].gameObject, true);
        NGUITools.SetActive(this.m_UnitSprite[1].gameObject, true);
    }

    private void SetBossResultScoreUnit()
    {
        this.SetScoreName("BossModeState", Color.yellow);
        int num = Player.instance.totalResultScore;
        Localization localization = Localization.instance;
        this.SetRightValue(num.ToString(), Color.yellow, localization.Get("NumScore"), Color.yellow);
        NGUITools.SetActive(this.m_UnitSprite[0].gameObject, true);
        NGUITools.SetActive(this.m_UnitSprite[1].gameObject, true);
    }

    private void SetComboScoreUnit()
    {
        this.SetScoreName("ComboScore", Color.white);
        int score = Player.instance.jewelScore;
        Localization localization = Localization.instance;
        this.SetRightValue(score.ToString(), this.m_OrangeColor, localization.Get("NumScore"), this.m_OrangeColor);
    }

    /// <summary>
    /// Shows the larger of the stored Total-rank score and GetMyScore of this run. Stored 30000
    /// with a result of 32000 shows 32000, and a missing entry counts as 0. On a tie the stored
    /// value is shown, which is the same number.
    /// </summary>
    private void SetBestTotalScoreUnit()
    {
        this.SetScoreName("RecordMaxScore", Color.yellow);
        int score = Player.instance.totalResultScore;
        int num = CRSystem.instance.GetMyScore(score);
        CRSystem.RankData rankData = CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total);
        int num3;
        if (rankData != null)
        {
            num3 = rankData.score;
        }
        else
        {
            num3 = 0;
        }

        int num2 = num3;
        int num4 = num2;
        if (num2 < num)
        {
            num4 = num;
        }

        Localization localization = Localization.instance;
        this.SetRightValue(num4.ToString(), Color.yellow, localization.Get("NumScore"), Color.yellow);
        NGUITools.SetActive(this.m_UnitSprite[0].gameObject, true);
        NGUITools.SetActive(this.m_UnitSprite[1].gameObject, true);
    }

    private void SetCurrentTotalScoreUnit()
    {
        // Shows GetMyScore of this run with no comparison to the stored record.
        this.SetScoreName("NowTotalScore", Color.white);
        int playerScore = Player.instance.totalResultScore;
        int num = CRSystem.instance.GetMyScore(playerScore);
        Localization localization = Localization.instance;
        this.SetRightValue(num.ToString(), Color.white, localization.Get("NumScore"), Color.white);
        NGUITools.SetActive(this.m_UnitSprite[0].gameObject, true);
        NGUITools.SetActive(this.m_UnitSprite[1].gameObject, true);
    }

    private void SetPlayTime()
    {
        TimeAttackRankingDataBase instance = TimeAttackRankingDataBase.instance;
        this.SetScoreName("RapTimeName", Color.yellow);
        // totalResultScore is read as a time here and formatted by the time-attack database; no
        // subject label is shown.
        string timeToString = instance.GetTimeToString(Player.instance.totalResultScore);
        this.SetRightValue(timeToString, Color.yellow);
    }

    private void SetMaxChaChaCombo()
    {
        // Reads chaCount, the same count the ChaChaBonus row shows.
        int num = Player.instance.chaCount;
        Localization localization = Localization.instance;
        this.SetScoreName("MaxChaChaCombo", Color.white);
        this.SetRightValue(num.ToString(), Color.yellow, localization.Get("Count"), Color.yellow);
    }

    private void SetBossScore()
    {
        int bossScore = Player.instance.bossScore;
        Localization localization = Localization.instance;
        this.SetScoreName("BossScore", Color.yellow);
        this.SetRightValue(bossScore.ToString(), this.m_OrangeColor, localization.Get("NumScore"), this.m_OrangeColor);
    }

    private void SetLabelColor(UILabel _label, Color _color)
    {
        _label.color = _color;
    }

    /// <summary>
    /// The value is formatted into the localized pattern at {0}. Zero leaves slot 0 hidden, as
    /// SetAllHide left it.
    /// </summary>
    private void CheckCharacterPoint(int _bonusRate)
    {
        int num = _bonusRate;
        if (num != 0)
        {
            NGUITools.SetActive(this.m_UnitLabel[0].gameObject, true);
            this.SetLabelColor(this.m_UnitLabel[0], Color.yellow);
            Localization instance = Localization.instance;
            string text = string.Format(instance.Get("CharacterBonusPoint"), new object[]
            {
                num
            });
            this.m_UnitLabel[0].text = text;
        }
    }

    /// <summary>
    /// The row title always goes in slot 3.
    /// </summary>
    private void SetScoreName(string _stringKey, Color _nameColor)
    {
        Localization instance = Localization.instance;
        NGUITools.SetActive(this.m_UnitLabel[3].gameObject, true);
        this.m_UnitLabel[3].text = instance.Get(_stringKey);
        this.SetLabelColor(this.m_UnitLabel[3], _nameColor);
    }

    /// <summary>
    /// Slot 2 holds the center value and slot 1 its subject text.
    /// </summary>
    private void SetCenterValue(string _scoreCenterValue, Color _valueColor, string _scoreCenterSubjectString, Color _subjectColor)
    {
        NGUITools.SetActive(this.m_UnitLabel[2].gameObject, true);
        NGUITools.SetActive(this.m_UnitLabel[1].gameObject, true);
        this.m_UnitLabel[2].text = _scoreCenterValue;
        this.m_UnitLabel[1].text = _scoreCenterSubjectString;
        this.SetLabelColor(this.m_UnitLabel[2], _valueColor);
        this.SetLabelColor(this.m_UnitLabel[1], _subjectColor);
    }

    /// <summary>
    /// Slot 5 holds the right value and slot 4 its subject text.
    /// </summary>
    private void SetRightValue(string _scoreRightValue, Color _ValueColor, string _scoreRightSubjectString, Color _subjectColor)
    {
        NGUITools.SetActive(this.m_UnitLabel[5].gameObject, true);
        NGUITools.SetActive(this.m_UnitLabel[4].gameObject, true);
        this.m_UnitLabel[5].text = _scoreRightValue;
        this.m_UnitLabel[4].text = _scoreRightSubjectString;
        this.SetLabelColor(this.m_UnitLabel[5], _ValueColor);
        this.SetLabelColor(this.m_UnitLabel[4], _subjectColor);
    }

    /// <summary>
    /// Leaves slot 4 hidden, for rows whose value needs no unit text.
    /// </summary>
    private void SetRightValue(string _scoreRightValue, Color _valueColor)
    {
        NGUITools.SetActive(this.m_UnitLabel[5].gameObject, true);
        this.m_UnitLabel[5].text = _scoreRightValue;
        this.SetLabelColor(this.m_UnitLabel[5], _valueColor);
    }

    /// <summary>
    /// Documents the m_UnitLabel slot order; the code indexes with literals, so the array layout
    /// must match this order.
    /// </summary>
    private enum eLabelType
    {
        CharacterBonusValue,
        ScoreCenterSubject,
        ScoreCenterValue,
        ScoreName,
        ScoreRightSubject,
        ScoreRightValue,
        Max
    }

    /// <summary>
    /// Unity serializes enum fields as integers, so TotalScoreList's inspector arrays store these
    /// positions; inserting or reordering values changes which row an existing entry means.
    /// </summary>
    public enum eScoreType
    {
        Coin,
        RecordDistance,
        RaceScore,
        ChaChaBonus,
        RivalScore,
        DriveResultScore,
        BossResultScore,
        ComboScore,
        BestTotalScore,
        CurrentTotalScore,
        PlayTime,
        MaxChaChaCombo,
        BossScroe,
        Max
    }

    /// <summary>
    /// Documents the m_UnitSprite slot order that the literal indices rely on.
    /// </summary>
    private enum eSpriteType
    {
        BackBar,
        BackBarIcon,
        BonusIcon,
        MoneyIcon,
        Max
    }
}
