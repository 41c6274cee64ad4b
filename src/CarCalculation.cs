using System;
using UnityEngine;

public class CarCalculation : Obf_CarCalculation
{
    /// <summary>
    /// Slower-than-opponent gaps count as zero, so the result is never below ACCEL_CHANCHA.
    /// Example: gap 10, stage 2 gives 10*2*3.8 + 1000 = 1076.
    /// </summary>
    public static int ChaChaPoint(float myCarSpeed, float otherCarSpeed, int Stage, CRSystem.eCarClassType otherCarClassType) 
    {
        // Stage is clamped to 0..MAX_STAGE (12). Negative stages give the flat base only, and
        // stages above 12 score like 12.
        int multiply = Mathf.Clamp(Stage, 0, MAX_STAGE);        
        
        float gap = myCarSpeed - otherCarSpeed;

        if (gap < 0f) 
        {
            gap = 0f;
        }

        float score = gap * multiply * RATE_ACCEL_CHANCHA;
        score += ACCEL_CHANCHA;

        return (int)score;
    }

    public static int GetAccelChanchaScore()
    {
        return ACCEL_CHANCHA_SCORE; 
    }

    public static int CheckBomb(int seq, int subLevel) 
    {
        return seq + subLevel + 1;
    }

    /// <summary>
    /// Integer arithmetic, percent-based. Example: index 2, bomb skill 1 gives 600000 + 240000 =
    /// 840000, minus 15% (126000), for 714000. The product UNIT_BOMB_PRICE * 20 * index overflows
    /// int once index exceeds 178.
    /// </summary>
    public static int CheckBombPrice(int index) 
    {
        int price = UNIT_BOMB_PRICE + (UNIT_BOMB_PRICE * RATE_INCREASE_BOMB_PRICE * index / 100);

        // The discount grows 15% per skill level. At level 7 or above it reaches or passes the
        // full price.
        int point_discout = price * RATE_INCREASE_PRICE_BOMB_SKILL * Player.instance.skillLvl_Bomb / 100;
        price = price - point_discout;

        return price;
    }

    //게임에서 패턴피카....등에 의해 획득하는 기본점수.
    public static int CheckBambData(int seq) 
    {
        int index = Mathf.Clamp(seq - 1, 0, bomb_score.Length - 1);
        return bomb_score[index];
    }

    /// <summary>
    /// lvl is 1-based and clamped to the 20 table entries, like CheckBambData.
    /// </summary>
    public static int CheckBambSpeedData(int lvl) 
    {
        int index = Mathf.Clamp(lvl - 1, 0, bomb_speed_score.Length - 1);
        return bomb_speed_score[index];
    }

    public static float CheckBombSpeedScore(int lvl) 
    {
        return RATE_INCREASE_SPEED_LEVEL * lvl;
    }

    /// <summary>
    /// The flags replace the stage multiplier instead of stacking with it, and bomb_boom wins over
    /// bomb_flip. Example: speed gap 50 at stage 1 gives 200, or 60 with bomb_boom.
    /// </summary>
    public static int CarPassingPoint(float myCarSpeed, float otherCarSpeed, int Stage, bool bomb_boom, bool bomb_flip)
    {
        //패턴에 의해 획득하는 기본점수.
        float multiply;
        if (Stage <= 1) 
        {
            multiply = 4f;
        }
        else 
        {
            multiply = 2f;
        }
        if (bomb_boom) { // 아이템 폭탄 스킬
            float itemrate;
            if (Stage <= 1) {
                itemrate = 1.2f;
            }
            else {
                itemrate = 1.2f;
            }
            multiply = itemrate;
        }
        else if (bomb_flip) {
            float itemrate;
            if (Stage <= 1) {
                itemrate = 2f;
            }
            else {
                itemrate = 1f;
            }
            multiply = itemrate;
        }




        // A negative gap gives 0. The cast then truncates toward zero.
        return (int)Mathf.Max(((myCarSpeed - otherCarSpeed) * multiply), 0);
    }

    /// <summary>
    /// The two bonuses compound, and each truncates to int. Example: seq 10 gives 750*2 = 1500, a
    /// boost of 0.2 makes 1800, and a sub-skill of 0.1 makes 1980.
    /// </summary>
    public static int GetNitroScore(int seq, float score_boost, float score_subSkill) 
    {
        int score = (int)(RATE_NIT * ((seq * 0.1f) + 1));

        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("nit : " + RATE_NIT + " stage : " + seq + " score : " + score + " addBoostScoreRate : " + score_boost);
        }

        if (score_boost > 0f) 
        {
            score = (int)(score * (1f + score_boost));
        }

        if (score_subSkill > 0f)
        {
            score = (int)(score * (1f + score_subSkill));
        }

        return score;
    }

    /// <summary>
    /// This is the nitro formula doubled. Example: seq 0 gives 1500, and seq 10 gives 3000 before
    /// bonuses.
    /// </summary>
    public static int GetHypnoScore(int seq, float score_boost, float score_subSkill) 
    {
        int score = (int)(RATE_HYP * ((seq * 0.1f) + 1) * 2);

        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("hyp : " + RATE_HYP + " stage : " + seq + " score : " + score + " addBoostScoreRate : " + score_boost);
        }

        if (score_boost > 0f) 
        {
            score = (int)(score * (1f + score_boost));
        }

        if (score_subSkill > 0f)
        {
            score = (int)(score * (1f + score_subSkill));
        }

        return score;
    }

    /// <summary>
    /// The base point is always paid, and only the speed part is floored at 0. Example: gap 20,
    /// stage 3, buff 0.5 gives (500+60)*1.5 = 840.
    /// </summary>
    public static int PushingoutPoint(float myCarSpeed, float otherCarSpeed, int Stage, float score_buff)
    {
        float score = RATE_BUMP_BASE_POINT + Mathf.Max(((myCarSpeed - otherCarSpeed) * 1f * Stage), 0f);
        score = (int)(score * (1f + score_buff));
        return (int)score;
    }

    public static int BladeKnifeCrashPoint(float myCarSpeed, float otherCarSpeed, int Stage, float score_buff)
    {
        float score = RATE_BLADE_BASE_POINT + Mathf.Max(((myCarSpeed - otherCarSpeed) * 1.5f * Stage), 0f);
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("blade : " + RATE_BLADE_BASE_POINT + " MySpeed " + myCarSpeed + " EnumySpeed " + otherCarSpeed + " stage : " + Stage + " score : " + score);
        }
        score = (int)(score * (1f + score_buff));
        return (int)score;
    }

    public static int JumpClashPoint(float entityMoveSpeed, float playerCarSpeed, int Stage, float score_buff, float score_subSkill)
    {
        // The speed gap is truncated to int before the floor at 0. Only score_subSkill scales the
        // result here.
        float score = RATE_JUMP_BASE_POINT + Mathf.Max((int)((entityMoveSpeed - playerCarSpeed) * 2f * Stage), 0);

        score = (int)(score * (1f + score_subSkill));

        return (int)score;
    }

    public static int BumperClashPoint(float myCarSpeed, float otherCarSpeed, int Stage, float score_buff)
    {
        float score = RATE_BUMBER_BASE_POINT + Mathf.Max((myCarSpeed - otherCarSpeed) * 1.2f * Stage, 0f);
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("bum : " + RATE_BUMBER_BASE_POINT + " MySpeed " + myCarSpeed + " EnumySpeed " + otherCarSpeed + " stage : " + Stage + " score : " + score);
        }
        score = (int)(score * (1f + score_buff));
        return (int)score;
    }

    public static int BullBumperClashPoint(float myCarSpeed, float otherCarSpeed, int Stage, float score_buff)
    {
        float score = RATE_BULL_BASE_POINT + Mathf.Max((myCarSpeed - otherCarSpeed) * 3f * Stage, 0f);
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("bull : " + RATE_BULL_BASE_POINT + " MySpeed " + myCarSpeed + " EnumySpeed " + otherCarSpeed + " stage : " + Stage + " score : " + score);
        }
        score = (int)(score * (1f + score_buff));
        return (int)score;
    }

    /// <summary>
    /// The base score is scaled by RATE_SMASH_SCORE_UP and by one plus the summed bonuses, so larger
    /// bonuses raise the result.
    /// </summary>
    public static float CarSmashScoreCalc(float score, float carClassBonus, float flipCountBonus)
    {
        float totalBonus = carClassBonus + flipCountBonus; // 점수 보너스의 합
        return score * RATE_SMASH_SCORE_UP * (1f + totalBonus);
    }

    /// <summary>
    /// Example: seq 1 gives 20000 + 5000 = 25000.
    /// </summary>
    public static int GetNitroPriceScore(int seq)
    {
        return (int)(NITRO_BUY_PRICE + CheckBombSpeedScore(seq));
    }

    /// <summary>
    /// The value grows 150 per stage from 1100 and is capped at 2200. seq 7 gives 2150, and seq 8
    /// or more gives 2200.
    /// </summary>
    public static float GetNitroScore(int seq)
    {
        float score = RATE_INCREASE_NITRO_PRICE;

        float add = seq * 150f; //매 스테이지 마다 150점씩 증가. 

        return Mathf.Min(score + add, BASE_NITRO_DURATION);
    }

    /// <summary>
    /// _addBonusScore is a percent. Example: 10000 with 20 gives 12000. On Easy each gold car adds
    /// 1000 more.
    /// </summary>
    public static int TotalResultScore(int _score, int _goldCount, int _addBonusScore, CRSystem.ePlayLevel _playLevel) 
    {
        float score = _score;

        //추가 보너스 있으면 더해 준다.
        float defBonus = score * _addBonusScore * 0.01f;
        score += defBonus;

        //기원전 쉬움의 경우 황금자동차에 의한 추가금 더해준다.
        if (_playLevel == CRSystem.ePlayLevel.Easy)
        {
            score += _goldCount * 1000;
        }
        return (int)score;
    }


    /// <summary>
    /// The scan goes from the top of the span down and takes the highest offset whose threshold is
    /// at or below Choice. Offsets of 9 or more have no threshold and are skipped. Offset 0 is
    /// never tested, so a miss yields MIN_STAGE. Example: MIN 1, MAX 10, Choice 400 stops at offset
    /// 3 (threshold 375) and returns 4.
    /// </summary>
    public static int CheckSpeedGetScore(int MIN_STAGE, int MAX_STAGE) 
    {
        int score = 0;
        int Choice = CustomRandom.Range(0, WEIGHT_SCORE);

        for (int i = MAX_STAGE - MIN_STAGE; i > 0; i--)
        {
            if (i >= arr_WeightScore.Length)
            {
                continue;
            }

            if (Choice >= arr_WeightScore[i])
            {
                score = i + MIN_STAGE;
                break;
            }
        }

        return Mathf.Clamp(score, MIN_STAGE, MAX_STAGE);
    }

    public static int ChaChaPointVer1(float myCarSpeed, float otherCarSpeed, int Stage, CRSystem.eCarClassType playerCarClassType, int skillLvl_Nitro)
    {
        // The stage cap depends on class: 5 for B, 7 for A, 10 for S, and 3 for any other class.
        int maxStage = 3;

        if (playerCarClassType == CRSystem.eCarClassType.B)
        {
            maxStage = 5;
        }
        else if (playerCarClassType == CRSystem.eCarClassType.A)
        {
            maxStage = 7;
        }
        else if (playerCarClassType == CRSystem.eCarClassType.S)
        {
            maxStage = 10;
        }

        // The first stage counts once and later stages count twice. Example: class B, stage 3, gap
        // 50 gives 300 + 10 + 200 = 510, before the nitro multiplier.
        int point = Mathf.Clamp(Stage, 0, maxStage) * 100 + (int)((myCarSpeed - otherCarSpeed) * 0.2f) + Mathf.Clamp(Stage - 1, 0, maxStage - 1) * 100;

        // The multiplier is 5000 per nitro skill level, so level 0 makes the point 0.
        point = (int)(point * CheckBombSpeedScore(skillLvl_Nitro));

        return point;
    }

    public static int CarPassingPointVer1(float myCarSpeed, float otherCarSpeed, int Stage, int skillLvl_Nitro, bool isEnemyTeam)
    {
        int point = 0;

        if (Stage <= 1)
        {            
            point = 30;
        }
        else
        {
            point = 10;
        }

        // The enemy team gets 1.5x the flat point (30 becomes 45) and no speed bonus. Others get
        // the flat point plus a fifth of a positive speed gap.
        if (isEnemyTeam == true)
        {
            point = (int)(point * 1.5f);
        }
        else
        {
            point += Mathf.Max((int)((myCarSpeed - otherCarSpeed) * 0.2f), 0);
        }

        point = (int)(point * CheckBombSpeedScore(skillLvl_Nitro));

        return point;
    }

    /// <summary>
    /// A jewel pays its base per combo step, up to MAX_STAGE steps: combo 3 gives 300.
    /// </summary>
    public static int JewelClashPoint(int combo)
    {
        return RATE_JEWEL_POINT * Mathf.Clamp(combo, 1, MAX_STAGE);
    }

    /// <summary>
    /// A small jewel pays half of a jewel at the same combo.
    /// </summary>
    public static int SmallJewelClashPoint(int combo)
    {
        return JewelClashPoint(combo) / 2;
    }

    /// <summary>
    /// Points of one rival beaten; the result screen shows it as the rate per rival.
    /// </summary>
    public static int RivalClashPoint()
    {
        return GetRivalScoreRate();
    }

    public static int GetRivalScoreRate()
    {
        return RATE_RIVAL_POINT;
    }

    /// <summary>
    /// Levels count from 0, so a level 0 boss pays one unit and a level 2 boss three.
    /// </summary>
    public static int BossClashPoint(int bossLevel)
    {
        return RATE_BOSS_POINT * (bossLevel + 1);
    }

    /// <summary>
    /// A cleared boss adds one collected part per level, counting from 1: credit 2 and level 1 give 4.
    /// </summary>
    public static int AddCollectParts(int credit, int bossLevel)
    {
        return credit + bossLevel + 1;
    }

    /// <summary>
    /// Oil used over deltaTime: one unit a second at mileage 100, less with more mileage and with
    /// the consume factor. Mileage 110 with a factor of 0.6 uses 100 / (110 * 1.6) = 0.57 a second.
    /// </summary>
    public static float CalcOilWaste(float deltaTime, float oilMileage, float consumeFactor)
    {
        return deltaTime * 100f / (oilMileage * (1f + consumeFactor));
    }

    /// <summary>
    /// The driver's percent bonus for a run, drawn from min to max inclusive.
    /// </summary>
    public static int RandomTotalScore(int min, int max)
    {
        if (max <= min) return min;
        return CustomRandom.Range(min, max + 1);
    }

    /// <summary>
    /// The 10% bonus truncates. Example: 1005 becomes 1105. The gold bonus on Easy is WEIGHT_SCORE
    /// (1000) per gold car.
    /// </summary>
    public static int CalcTotalResultScore(int score, int _goldCount)
    {
        int ret = score;

        //추가 보너스 있으면 더해 준다.
        ret += (int)(ret * 0.1f);


        //기원전 쉬움의 경우 황금자동차에 의한 추가금 더해준다.
        if (CRSystem.instance.playLevel == CRSystem.ePlayLevel.Easy)
        {
            ret += _goldCount * WEIGHT_SCORE;
        }

        return ret;
    }
}
