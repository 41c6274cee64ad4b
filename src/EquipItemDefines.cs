/*
 * Defines enums for equipment units, gacha kinds, grades, main and sub options, skill types and
 * option counts. Helpers build localization keys from enum names and parse strings back into enum
 * values. Each parser compares the string with each value's name in a linear scan and, when
 * nothing matches, returns the enum's trailing count member. GetUnitType is the exception: it
 * returns None for null or empty input.
 */
using System.Linq;
using System.Text;
using UnityEngine;

//장비 슬롯 설계도 및 정의
public class EquipItemDefines
{
    public enum eUnitType
    {
        None = 0,
        Rate,
        Second,
        Count,
        MaxCount,
    }

    //장비 획득시 사용할 가챠 타입
    public enum eGotchaType
    {
        GoldGotcha = 0,
        PremiumGotcha,
        MAX_COUNT,
    }

    // 장비 아이템 등급
    public enum eItemGrade
    {
        S = 0,
        A,
        B,
        C,
        MAX_COUNT_GRADE,
        /// <summary>
        /// NONE comes after MAX_COUNT_GRADE, so loops bounded by the grade count never reach it.
        /// </summary>
        NONE,		// Localization에서 사용(풀)
    }
    
    // 장비 메인 옵션
    public enum eMainOptionType
    {
        BladeWheel = 0,
        BladeWheel_Duration,

        BullHornBumper,
        BullHornBumper_Duration,

        ChaChaCombo,
        /// <summary>
        /// The explicit 5 here and 10 below equal the positions implicit numbering would give, so
        /// they pin these members in place without shifting any others.
        /// </summary>
        ChaChaCombo_Duration = 5,

        HyperBooster,
        HyperBooster_Speedval,

        MoneyScore,
        MoneyScore_Duration,

        AddWeight = 10,
        AddWeight_Duration,

        MachineGun,
        RocketDamage,

        GetDoubleStar,
        AddAccelspeed,

        /// <summary>
        /// MAX_COUNT evaluates to 16, the number of main options, and serves as both the loop bound
        /// and the not-found result.
        /// </summary>
        MAX_COUNT,
    }

    // 서브옵션
    public enum eSubOptionType
    {
        RivalScore = 0,
        DriveScore = 1,
        ChaChaScore = 2,
        GoldScore = 3,
        CrashReduce = 4,

        LastCha = 5,
        ItemAddTime = 6,
        AddLimitSpeed = 7,
        FrontSensor = 8,
        AccelerateTime = 9,

        AddBumper = 10,
        BumperRateUp = 11,
        ShadowRateUp = 12,
        MagnetRateUp = 13,
        BoosterRateUp = 14,

        CollScale = 15,
        BullBumperAddTime = 16,
        BladeWheelAddTime = 17,
        BoosterAddScore = 18,
        MachineGunRateUp = 19,

        RocketRateUp = 20,
        DestroyAddScore = 21,
        StarDropRateUp = 22,

        /// <summary>
        /// MAX_COUNT evaluates to 23, one past StarDropRateUp at 22.
        /// </summary>
        MAX_COUNT,
    }

    public enum eSkillType
    {
        Passive = 0,
        Active,

        MaxCount,
    }
    public enum eOptionCount
    {
        Option_1 = 0,
        Option_2,
        MAX_COUNT,
    };

    /// <summary>
    /// Example: Rate gives the key "ItemUnitType_Rate".
    /// </summary>
    public static string GetUnitCode(eUnitType eType)
    {
        StringBuilder _sb = new StringBuilder();
        _sb.Append("ItemUnitType_");
        _sb.Append(eType.ToString());
        return _sb.ToString();
    }

    /// <summary>
    /// Example: BladeWheel gives "MainOptionName_BladeWheel", and the description helper below
    /// gives "MainOptionDesc_BladeWheel".
    /// </summary>
    public static string GetMainOptionNameCode(eMainOptionType eType)
    {
        StringBuilder _sb = new StringBuilder();
        _sb.Append("MainOptionName_");
        _sb.Append(eType.ToString());
        return _sb.ToString();
    }

    public static string GetMainOptionDescriptionCode(eMainOptionType eType)
    {
        StringBuilder _sb = new StringBuilder();
        _sb.Append("MainOptionDesc_");
        _sb.Append(eType.ToString());
        return _sb.ToString();
    }

    public class StrToEnum
    {
        public static eItemGrade GetItemGrade(string str)
        {
            // There is no null check here, but null matches no name and returns MAX_COUNT_GRADE.
            // "NONE" also returns MAX_COUNT_GRADE because the loop stops before it, and matching
            // is case-sensitive, so "s" does not parse as S.
            for (int i = 0; i < (int)eItemGrade.MAX_COUNT_GRADE; i++)
            {
                if (((eItemGrade)i).ToString() == str)
                {
                    return (eItemGrade)i;
                }
            }
            return eItemGrade.MAX_COUNT_GRADE;
        }

        public static eMainOptionType GetMainOptionType(string str)
        {
            if (str == null || str == string.Empty)
                return eMainOptionType.MAX_COUNT;

            for (int i = 0; i < (int)eMainOptionType.MAX_COUNT; i++)
            {
                if (((eMainOptionType)i).ToString() == str)
                    return (eMainOptionType)i;
            }
            return eMainOptionType.MAX_COUNT;
        }

        public static eSkillType GetSkillType(string str)
        {
            if (str == null || str == string.Empty)
                return eSkillType.MaxCount;

            for (int i = 0; i < (int)eSkillType.MaxCount; i++)
            {
                if (((eSkillType)i).ToString() == str)
                    return (eSkillType)i;
            }

            return eSkillType.MaxCount;

        }

        public static eSubOptionType GetSubOptionType(string str)
        {
            if (str == null || str == string.Empty)
                return eSubOptionType.MAX_COUNT;

            for (int i = 0; i < (int)eSubOptionType.MAX_COUNT; i++)
            {
                if (((eSubOptionType)i).ToString() == str)
                    return (eSubOptionType)i;
            }
            return eSubOptionType.MAX_COUNT;
        }

        public static eUnitType GetUnitType(string str)
        {
            // Null or empty input gives None, but an unknown non-empty string gives MaxCount, so
            // the two failure cases return different values; "Rate" parses to Rate and "None" to
            // None.
            if (str == null || str == string.Empty)
                return eUnitType.None;

            for (int i = 0; i < (int)eUnitType.MaxCount; i++)
            {
                if (((eUnitType)i).ToString() == str)
                    return (eUnitType)i;
            }

            return eUnitType.MaxCount;
        }
    }
}
